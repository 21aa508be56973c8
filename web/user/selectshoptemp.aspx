<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.selectshoptemp" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>选择网店模板</h1>
<form method="post" action="selectshoptemp.<%=Suffix%>">
<table>
<tr><th></th><th>模板</th><th>作者</th><th>日期</th><th>版本</th><th>版权</th></tr>
<% foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="radio" name="tempname" value="<%=r["filename"]%>"<%= r["filename"].ToString() == tempname ? " checked=\"checked\"" : "" %> /></td>
<td><% if (r["img"].ToString() != "") { %><img src="<%=r["img"]%>" alt="" /><% } %><%=r["cname"]%> (<%=r["filename"]%>)</td><td><%=r["author"]%></td><td><%=r["createdate"]%></td><td><%=r["ver"]%></td><td><%=r["copyright"]%></td></tr>
<% } %>
</table>
<p><input type="submit" value="选择" /></p>
</form>
</asp:Content>
