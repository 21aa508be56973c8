<%@ Page Language="C#" Inherits="fenvatia_index" %>
<html>
<head><title>后台管理</title></head>
<body>
<p>欢迎您，<%=Session["A_Name"]%> <a href="outlogin.aspx">退出</a></p>
<ul>
<li><a href="Define/BBS.aspx">论坛整合设置</a></li>
</ul>
</body>
</html>
