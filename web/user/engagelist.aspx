<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.engagelist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<p><a href="engagelist.<%=Suffix%>">全部</a> <a href="engagelist.<%=Suffix%>?puach=1">启用</a> <a href="engagelist.<%=Suffix%>?puach=0">暂停</a> <a href="engageadd.<%=Suffix%>">发布招聘</a></p>
<form method="post">
<table>
<tr><th></th><th>职位</th><th>岗位</th><th>发布时间</th><th>有效期至</th><th></th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%=r["EI_ID"]%>" /></td><td><a href="engageinfo.<%=Suffix%>?ei_id=<%=r["EI_ID"]%>"><%=r["EI_Job"]%></a></td><td><%=r["P_Name"]%></td><td><%=r["EI_AddDate"]%></td><td><%=r["EI_EndDate"]%></td><td><a href="engageedit.<%=Suffix%>?EI_ID=<%=r["EI_ID"]%>">修改</a> <a href="resumelist.<%=Suffix%>?ei_id=<%=r["EI_ID"]%>">收到的简历</a></td></tr>
<% } %>
</table>
<p><input type="submit" name="engage" value="删除" /> <input type="submit" name="engage" value="暂停" /> <input type="submit" name="engage" value="启用" /> <input type="submit" name="refurbish" value="刷新" /></p>
</form>
<p><%=pagelist%></p>
</asp:Content>
