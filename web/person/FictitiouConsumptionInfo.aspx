<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.FictitiouConsumptionInfo" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>虚拟账户消费明细列表</h1>
<table>
<tr><th>金额</th><th>内容</th><th>时间</th></tr>
<% if (dt != null) foreach (DataRow r in dt.Rows) { %>
<tr><td><%=r["FC_Money"]%></td><td><%=r["FC_Content"]%></td><td><%=r["FC_Time"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
