<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.businesslist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<p><a href="businesslist.<%=Suffix%>">已通过（<%=AuditedCount%>）</a> <a href="businessisauditinglist.<%=Suffix%>">审核中（<%=IsAuditedCount%>）</a> <a href="businessnotaudtiinglist.<%=Suffix%>">未通过（<%=IsNotAuditedCount%>）</a> <a href="businessdated.<%=Suffix%>">已过期（<%=buinessdatedcount%>）</a></p>
<form method="post">
<p><select name="surroinfo"><option value="all">全部</option><% foreach (string s in sItems.Split('&')) { %><option value="<%=s.Split('$')[0]%>"><%=s.Split('$')[1]%></option><% } %></select> 标题：<input name="prodname" /> <input type="submit" name="submit_search" value="查询" /></p>
<table>
<tr><th></th><th>标题</th><th>发布时间</th><th>有效期至</th><th>审核意见</th><th></th></tr>
<% if (eiblist != null) foreach (System.Data.DataRow r in eiblist.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["IBI_ID"]%>" /></td><td><%=r["IBI_Title"]%></td><td><%=r["IBI_PublishDate"]%></td><td><%=r["IBI_EndTime"]%></td><td><%=r["A_Reason"]%></td><td><a href="adv_post.<%=Suffix%>?num=3&amp;info_ID=<%=r["IBI_ID"]%>&amp;flag=<%=r["IBI_Sign"]%>">修改</a></td></tr>
<% } %>
</table>
<p><input type="submit" name="business" value="永久删除" /> <input type="submit" name="business" value="暂停招商" /> <input type="submit" name="business" value="启用招商" /> <input type="submit" name="refurbish" value="刷新" /></p>
</form>
<p><%=pagelist%></p>
</asp:Content>
