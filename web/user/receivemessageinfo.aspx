<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.receivemessageinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>收到的留言</h1>
<% if (ismessage == "1") { %><p>您所在的会员等级不能查看留言。</p><% } else { %>
<table>
<tr><th>标题</th><td><%=title%></td></tr>
<tr><th>时间</th><td><%=messagetime%></td></tr>
<tr><th>内容</th><td><%=content%></td></tr>
<tr><th>公司</th><td><%=companyname%></td></tr>
<tr><th>联系人</th><td><%=linman%> <%=sex%></td></tr>
<tr><th>电话</th><td><%=linkphone%></td></tr>
<tr><th>传真</th><td><%=linkfax%></td></tr>
<tr><th>手机</th><td><%=moblie%></td></tr>
<tr><th>地址</th><td><%=address%></td></tr>
</table>
<% if (nousermessinfo != "nosend" && title != "") { %>
<form method="post" action="receivemessageinfo.<%=Suffix%>?M_ID=<%=Request.QueryString["M_ID"]%>">
<p>标题 <input name="messageinfotitle" value="<%=rtitle%>" /></p>
<p>内容<br /><textarea name="rcontent" rows="6" cols="60"></textarea></p>
<p><input type="submit" value="回复" /></p>
</form>
<% } } %>
</asp:Content>
