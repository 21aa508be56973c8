<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.cashacount" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>现金账户</h1>
<table>
<tr><th>会员</th><th>累计充值</th><th>余额</th><th>开户时间</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><%=r["U_Name"]%></td><td><%=r["UGR_Money"]%></td><td><%=r["UGR_LeftMoney"]%></td><td><%=r["addtime"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
