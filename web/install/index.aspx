<%@ Page Language="C#" Inherits="install_index" %>
<html>
<head><title>安装向导</title></head>
<body>
<h1>欢迎使用安装向导</h1>
<p>安装前请确认 bin 目录下的程序集齐全, web.config 与 config 目录可写。</p>
<a href="step1.aspx">开始安装</a>
</body>
</html>
