<%@ Page Language="C#" Inherits="fenvatia_outlogin" %>
<html>
<head><title>退出</title></head>
<body>
<p>您已退出后台。<a href="login.aspx">重新登录</a></p>
</body>
</html>
