<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.favoritelist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>收藏的商业信息</h1>
<form method="post" action="favoritelist.<%=Suffix%>">
<table>
<tr><th></th><th>标题</th><th>发布时间</th></tr>
<% foreach (System.Data.DataRow r in DTS.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["Fa_ID"]%>" /></td><td><%=r["Title"]%></td><td><%=r["At_PulishDate"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" name="buy" value="删除" /></p>
</form>
</asp:Content>
