<%@ Page Language="C#" Inherits="fenvatia_err" %>
<html>
<head><title>提示</title></head>
<body>
<p><%=msg%></p>
</body>
</html>
