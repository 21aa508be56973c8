<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.buylistnotauditing" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<p><a href="buylist.<%=Suffix%>">已通过（<%=AuditedCount%>）</a> <a href="buylistisauditing.<%=Suffix%>">审核中（<%=IsAuditedCount%>）</a> <a href="buylistnotauditing.<%=Suffix%>">未通过（<%=IsNotAuditedCount%>）</a> <a href="buylistdated.<%=Suffix%>">已过期（<%=buycountdated%>）</a></p>
<form method="post">
<p><select name="buyselect"><option value="all">全部</option><% foreach (string s in sItems.Split('&')) { %><option value="<%=s.Split('$')[0]%>"><%=s.Split('$')[1]%></option><% } %></select> 标题：<input name="buyname" /> <input type="submit" name="submit_search" value="查询" /></p>
<table>
<tr><th></th><th>标题</th><th>发布时间</th><th>有效期至</th><th>审核意见</th><th></th></tr>
<% if (DT != null) foreach (System.Data.DataRow r in DT.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%=r["SD_ID"]%>" /></td><td><%=r["SD_Title"]%></td><td><%=r["SD_PublishDate"]%></td><td><%=r["SD_EndDate"]%></td><td><%=r["A_Reason"]%></td><td><a href="adv_post.<%=Suffix%>?num=2&amp;info_ID=<%=r["SD_ID"]%>&amp;flag=<%=r["SD_Flag"]%>">修改</a></td></tr>
<% } %>
</table>
<p><input type="submit" name="Supply" value="删除" /></p>
</form>
<p><%=pagelist%></p>
</asp:Content>
