<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.inputmoney" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>充值明细列表</h1>
<table>
<tr><th>编号</th><th>金额</th><th>充值方式</th><th>时间</th></tr>
<% if (DT != null) foreach (DataRow r in DT.Rows) { %>
<tr><td><%=r["IM_Id"]%></td><td><%=r["IM_Count"]%></td><td><%=r["PM_Name"]%></td><td><%=r["IM_Time"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
