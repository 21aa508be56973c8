<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.consumptioninfo" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>现金消费信息列表</h1>
<table>
<tr><th>金额</th><th>内容</th><th>时间</th></tr>
<% if (DT != null) foreach (DataRow r in DT.Rows) { %>
<tr><td><%=r["AC_Money"]%></td><td><%=r["AC_Content"]%></td><td><%=r["AC_Time"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
