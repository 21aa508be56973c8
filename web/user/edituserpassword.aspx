<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.edituserpassword" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>修改密码</h1>
<form method="post" action="edituserpassword.<%=Suffix%>">
<p>原密码 <input type="password" name="oldpad" /></p>
<p>新密码 <input type="password" name="pwd" /></p>
<p><input type="submit" value="修改" /></p>
</form>
</asp:Content>
