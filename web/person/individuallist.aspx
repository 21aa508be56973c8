<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.individuallist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>查看个人信息</h1>
<table>
<tr><th>会员名</th><td><%=username%></td></tr>
<tr><th>姓名</th><td><%=name%> <%=usex%></td></tr>
<tr><th>地区</th><td><%=area%></td></tr>
<tr><th>地址</th><td><%=address%></td></tr>
<tr><th>身份证号</th><td><%=code%></td></tr>
<tr><th>邮编</th><td><%=postcode%></td></tr>
<tr><th>电话</th><td><%=phone%></td></tr>
<tr><th>手机</th><td><%=mobil%></td></tr>
<tr><th>邮箱</th><td><%=uemail%></td></tr>
</table>
<p><a href="individualinfo.<%=Suffix%>">修改</a></p>
</asp:Content>
