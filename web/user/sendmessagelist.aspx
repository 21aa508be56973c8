<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.sendmessagelist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>我发出的留言</h1>
<form method="post" action="sendmessagelist.<%=Suffix%>">
<table>
<tr><th></th><th>标题</th><th>发给</th><th>时间</th><th>状态</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["M_ID"]%>" /></td><td><a href="sendmessageinfo.<%=Suffix%>?M_ID=<%=r["M_ID"]%>"><%=r["M_Title"]%></a></td><td><%=r["UI_Name"]%> <%=r["UI_LinkMan"]%></td><td><%=r["M_AddTime"]%></td><td><%= Convert.ToBoolean(r["M_HasReply"]) ? "已查看" : "未查看" %><%= Convert.ToBoolean(r["M_Restore"]) ? " 已回复" : "" %></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" name="message" value="删除" /></p>
</form>
</asp:Content>
