<%@ Page Language="C#" Inherits="install_success" %>
<html>
<head><title>安装完成</title></head>
<body>
<h1>安装成功</h1>
<p><a href="../index.aspx">网站首页</a> <a href="../fenvatia/login.aspx">后台管理</a></p>
</body>
</html>
