<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.registerinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>注册信息</h1>
<table>
<tr><th>会员名</th><td><%=username%></td></tr>
<tr><th>公司名称</th><td><%=companyname%></td></tr>
<tr><th>公司类别</th><td><%=utype%></td></tr>
<tr><th>主营产品或服务</th><td><%=product%></td></tr>
<tr><th>公司网址</th><td><%=homePage%></td></tr>
<tr><th>所在区域</th><td><%=address%></td></tr>
<tr><th>详细地址</th><td><%=Area%></td></tr>
<tr><th>邮编</th><td><%=Postcode%></td></tr>
<tr><th>联系人</th><td><%=linkman%> <%=sex%></td></tr>
<tr><th>部门</th><td><%=section%></td></tr>
<tr><th>职位</th><td><%=post%></td></tr>
<tr><th>固定电话</th><td><%=tephone%></td></tr>
<tr><th>传真</th><td><%=fax%></td></tr>
<tr><th>手机</th><td><%=Mobil%></td></tr>
<tr><th>Email</th><td><%=Email%></td></tr>
</table>
<p><a href="edituserinfo.<%=Suffix%>">修改联系资料</a> <a href="edituserinfomore.<%=Suffix%>">修改公司资料</a></p>
</asp:Content>
