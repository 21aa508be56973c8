<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.receivemessageinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>我收到留言详细信息</h1>
<% if (ismessage == "1") { %><p>您所在的会员等级不能查看留言。</p><% } else { %>
<table>
<tr><th>标题</th><td><%=title%></td></tr>
<tr><th>内容</th><td><%=content%></td></tr>
<tr><th>时间</th><td><%=messagetime%></td></tr>
<tr><th>留言人</th><td><%=linman%> <%=sex%></td></tr>
<tr><th>公司</th><td><%=companyname%></td></tr>
<tr><th>电话</th><td><%=linkphone%></td></tr>
<tr><th>传真</th><td><%=linkfax%></td></tr>
<tr><th>手机</th><td><%=moblie%></td></tr>
<tr><th>地址</th><td><%=address%></td></tr>
</table>
<% } %>
<% if (nousermessinfo != "nosend") { %>
<form method="post">
<p><%=mesinfo%></p>
<p>标题：<input name="messageinfotitle" value="<%=rtitle%>" /></p>
<p>内容：<textarea name="rcontent"></textarea></p>
<p><input type="submit" value="回复" /></p>
</form>
<% } else if (systemmess == 1) { %><p>系统消息，不能回复。</p><% } else { %><p>游客留言，不能回复。</p><% } %>
</asp:Content>
