<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.fictitiouacount" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>虚拟帐号列表</h1>
<table>
<tr><th>会员</th><th>累计所得</th><th>余额</th><th>开户时间</th></tr>
<% if (dt != null) foreach (DataRow r in dt.Rows) { %>
<tr><td><%=r["U_Name"]%></td><td><%=r["C_SumMoney"]%></td><td><%=r["C_LeftMoney"]%></td><td><%=r["addtime"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
