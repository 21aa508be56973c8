<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.resumeinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>简历详细</h1>
<p><img src="<%=imgurl%>" alt="" /></p>
<table>
<tr><th>姓名</th><td><%=name%> <%=sex%></td></tr>
<tr><th>身份证号</th><td><%=code%></td></tr>
<tr><th>电话</th><td><%=phone%> <%=mobil%></td></tr>
<tr><th>地区</th><td><%=Caname%></td></tr>
<tr><th>地址</th><td><%=address%> <%=postcode%></td></tr>
<tr><th>毕业学校</th><td><%=re == null ? "" : re.RE_School + " " + re.RE_Speciality%> <%=age%></td></tr>
<tr><th>毕业时间</th><td><%=Gradyte%></td></tr>
<tr><th>工作年限</th><td><%=yeas%></td></tr>
<tr><th>意向职位</th><td><%=re == null ? "" : re.RE_Intentjob + " " + re.RE_Intentpay%></td></tr>
<tr><th>工作经历</th><td><%=re == null ? "" : re.RE_Experience%></td></tr>
<tr><th>自我介绍</th><td><%=re == null ? "" : re.RE_Resume%></td></tr>
</table>
<form method="post" action="resumeinfo.<%=Suffix%>?RE_ID=<%=Request.QueryString["RE_ID"]%>">
<p>处理 <select name="Type"><option value="1">未处理</option><option value="3">不合适</option><option value="4">通知面试</option></select> <input type="submit" value="确定" /></p>
</form>
</asp:Content>
