<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.shownotauditing" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<p><a href="showlist.<%=Suffix%>">已通过（<%=AuditedCount%>）</a> <a href="showisauditing.<%=Suffix%>">审核中（<%=IsAuditedCount%>）</a> <a href="shownotauditing.<%=Suffix%>">未通过（<%=IsNotAuditedCount%>）</a> 已过期（<%=showlistdatedcount%>）</p>
<form method="post">
<table>
<tr><th></th><th>标题</th><th>发布时间</th><th>有效期至</th><th>审核意见</th><th></th></tr>
<% if (DTY != null) foreach (System.Data.DataRow r in DTY.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%=r["SHI_ID"]%>" /></td><td><%=r["SHI_Title"]%></td><td><%=r["SHI_AddTime"]%></td><td><%=r["SHI_InfoEndTime"]%></td><td><%=r["A_Reason"]%></td><td><a href="adv_post.<%=Suffix%>?num=5&amp;info_ID=<%=r["SHI_ID"]%>&amp;flag=1">修改</a></td></tr>
<% } %>
</table>
<p><input type="submit" name="show" value="永久删除" /></p>
</form>
<p><%=pagelist%></p>
</asp:Content>
