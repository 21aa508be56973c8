<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.receiveoffermessagelist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>我收到的商业信息留言</h1>
<form method="post" action="receiveoffermessagelist.<%=Suffix%>">
<p>查看 <select name="nokan"><option value="">全部</option><option value="0">未查看</option><option value="1">已查看</option></select>
最近 <select name="datemes"><option value="">全部</option><option value="1">一个月</option><option value="3">三个月</option><option value="6">半年</option></select>
<input type="submit" name="msg" value="查询" /></p>
<table>
<tr><th></th><th>标题</th><th>来自</th><th>时间</th><th>状态</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["M_ID"]%>" /></td><td><a href="receivemessageinfo.<%=Suffix%>?M_ID=<%=r["M_ID"]%>"><%=r["M_Title"]%></a> <%=r["Title"]%></td><td><%=r["M_CompanyName"]%> <%=r["M_UserName"]%></td><td><%=r["M_AddTime"]%></td><td><%= Convert.ToBoolean(r["M_HasReply"]) ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" name="message" value="删除" /></p>
</form>
</asp:Content>
