<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.sendmessageinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>我发出留言的详细信息</h1>
<table>
<tr><th>标题</th><td><%=title%></td></tr>
<tr><th>内容</th><td><%=content%></td></tr>
<tr><th>时间</th><td><%=messagetime%></td></tr>
<tr><th>状态</th><td><%=HasReply%></td></tr>
<tr><th>联系人</th><td><%=linkman%> <%=sex%></td></tr>
<tr><th>公司</th><td><%=companyname%></td></tr>
<tr><th>电话</th><td><%=linkphone%></td></tr>
<tr><th>传真</th><td><%=linkfax%></td></tr>
<tr><th>手机</th><td><%=mobile%></td></tr>
<tr><th>邮箱</th><td><%=Email%></td></tr>
<tr><th>地址</th><td><%=address%></td></tr>
</table>
<p><a href="sendmessagelist.<%=Suffix%>">返回</a></p>
</asp:Content>
