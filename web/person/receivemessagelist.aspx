<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.receivemessagelist" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>我收到的留言信息</h1>
<p><a href="receivemessagelist.<%=Suffix%>">全部</a> <a href="receivemessagelist.<%=Suffix%>?nosee=0">未查看</a> <a href="receivemessagelist.<%=Suffix%>?nosee=1">已查看</a> <a href="receivemessagelist.<%=Suffix%>?restore=1">已回复</a></p>
<form method="post" action="receivemessagelist.<%=Suffix%>">
<table>
<tr><th></th><th>标题</th><th>留言人</th><th>公司</th><th>所留言的信息</th><th>时间</th><th>状态</th></tr>
<% if (dt != null) foreach (DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["M_ID"]%>" /></td><td><a href="receivemessageinfo.<%=Suffix%>?M_ID=<%=r["M_ID"]%>"><%=r["M_Title"]%></a></td><td><%=r["M_UserName"]%></td><td><%=r["M_CompanyName"]%></td><td><%=r["type"]%> <%=r["Title"]%></td><td><%=r["M_AddTime"]%></td><td><%= Convert.ToBoolean(r["M_HasReply"]) ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" name="message" value="删除" /></p>
</form>
</asp:Content>
