<%@ Page Language="C#" Inherits="fenvatia_login" %>
<html>
<head><title>管理员登录</title></head>
<body>
<form id="form1" runat="server">
用户名 <asp:TextBox ID="txtname" runat="server" /><br />
密码 <asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /><br />
<asp:Button ID="btnlogin" runat="server" Text="登录" OnClick="btnlogin_Click" />
<asp:Label ID="lbmsg" runat="server" />
</form>
</body>
</html>
