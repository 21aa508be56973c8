<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.consumptioninfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>现金消费记录</h1>
<table>
<tr><th>项目</th><th>金额</th><th>时间</th></tr>
<% if (DT != null) foreach (System.Data.DataRow r in DT.Rows) { %>
<tr><td><%=r["AC_Content"]%></td><td><%=r["AC_Money"]%></td><td><%=r["AC_Time"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
