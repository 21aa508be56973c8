<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.brandlist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<p><a href="brandlist.<%=Suffix%>">已通过（<%=AuditedCount%>）</a> <a href="barndisauditinglist.<%=Suffix%>">审核中（<%=IsAuditedCount%>）</a> 未通过（<%=IsNotAuditedCount%>） <a href="brandadd.<%=Suffix%>">发布品牌</a></p>
<form method="post">
<table>
<tr><th></th><th>品牌</th><th>分类</th><th>发布时间</th><th></th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["B_ID"]%>" /></td><td><%=r["B_Type"]%></td><td><%=r["PT_Name"]%></td><td><%=r["addtime"]%></td><td><a href="brandupdate.<%=Suffix%>?B_ID=<%=r["B_ID"]%>">修改</a></td></tr>
<% } %>
</table>
<p><input type="submit" name="barnd" value="删除" /></p>
</form>
<p><%=pagelist%></p>
</asp:Content>
