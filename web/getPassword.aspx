<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.getPassword" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>找回密码</h1>
<form method="get" action="GetValues.<%=Suffix%>">
<input type="hidden" name="flag" value="password" />
<p>用户名：<input name="username" /></p>
<p>密码提示问题：<input name="question" /></p>
<p>提示问题答案：<input name="key" /></p>
<p>新密码：<input type="password" name="password" /></p>
<p><input type="submit" value="设置新密码" /></p>
</form>
</asp:Content>
