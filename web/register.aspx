<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.register" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>会员注册</h1>
<form method="get" action="GetCheckLoginInfo.<%=Suffix%>">
<input type="hidden" name="type" value="register" />
<p>用户名：<input name="UserName" /></p>
<p>密码：<input type="password" name="Pwd" /></p>
<p>Email：<input name="txtEmail" /></p>
<p>密码提示问题：<input name="txtKey" /></p>
<p>提示问题答案：<input name="txtwenti" /></p>
<p><label><input type="radio" name="uflag" value="1" checked="checked" />企业会员</label> <label><input type="radio" name="uflag" value="0" />个人会员</label></p>
<p><input type="submit" value="注册" /></p>
</form>
</asp:Content>
