<%@ Page Language="C#" Inherits="install_step1" %>
<html>
<head><title>安装向导 - 环境检测</title></head>
<body>
<h1>第一步：环境检测</h1>
<ul>
<%=msg%>
</ul>
<%=next%>
</body>
</html>
