<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.favoriteallbusinesslist" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>收藏的商业信息</h1>
<form method="post" action="favoriteallbusinesslist.<%=Suffix%>">
<table>
<tr><th></th><th>信息</th><th>类别</th><th>发布时间</th></tr>
<% foreach (DataRow r in DTS.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["Fa_ID"]%>" /></td><td><%=r["Title"]%></td><td><%=r["DescTabName"]%></td><td><%=r["At_PulishDate"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" name="buy" value="删除" /></p>
</form>
</asp:Content>
