<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.servicelistdated" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<p><a href="surrogatelist.<%=Suffix%>">已通过（<%=AuditedCount%>）</a> <a href="surrogateisauditinglist.<%=Suffix%>">审核中（<%=IsAuditedCount%>）</a> <a href="surrogatenotauditinglist.<%=Suffix%>">未通过（<%=IsNotAuditedCount%>）</a> <a href="servicelistdated.<%=Suffix%>">已过期（<%=servicelistdatedcount%>）</a></p>
<form method="post">
<p><select name="selectinfoname"><option value="all">全部</option><% foreach (string s in sItems.Split('&')) { %><option value="<%=s.Split('$')[0]%>"><%=s.Split('$')[1]%></option><% } %></select> 标题：<input name="productname" /> <input type="submit" name="submit_search" value="查询" /></p>
<table>
<tr><th></th><th>标题</th><th>发布时间</th><th>有效期至</th><th>审核意见</th><th></th></tr>
<% if (DT != null) foreach (System.Data.DataRow r in DT.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%=r["S_ID"]%>" /></td><td><%=r["S_Title"]%></td><td><%=r["S_AddTime"]%></td><td><%=r["S_EndTime"]%></td><td><%=r["A_Reason"]%></td><td><a href="adv_post.<%=Suffix%>?num=4&amp;info_ID=<%=r["S_ID"]%>&amp;flag=<%=r["S_Flag"]%>">修改</a></td></tr>
<% } %>
</table>
<p><input type="submit" name="surrogate" value="删除" /> <input type="submit" name="setadd" value="重发" /> <input type="submit" name="surrogate" value="刷新" /></p>
</form>
<p><%=pagelist%></p>
</asp:Content>
