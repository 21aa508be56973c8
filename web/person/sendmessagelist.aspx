<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.sendmessagelist" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>管理你发出的留言</h1>
<form method="post" action="sendmessagelist.<%=Suffix%>">
<table>
<tr><th></th><th>标题</th><th>收信人</th><th>所留言的信息</th><th>时间</th><th>状态</th></tr>
<% if (dt != null) foreach (DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["M_ID"]%>" /></td><td><a href="sendmessageinfo.<%=Suffix%>?M_ID=<%=r["M_ID"]%>"><%=r["M_Title"]%></a></td><td><%=r["UI_Name"]%></td><td><%=r["type"]%> <%=r["Title"]%></td><td><%=r["M_AddTime"]%></td><td><%= Convert.ToBoolean(r["M_HasReply"]) ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" name="message" value="删除" /></p>
</form>
</asp:Content>
