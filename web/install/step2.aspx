<%@ Page Language="C#" Inherits="install_step2" %>
<html>
<head><title>安装向导 - 数据库设置</title></head>
<body>
<h1>第二步：数据库与网站设置</h1>
<form id="form1" runat="server">
数据库服务器 <input type="text" name="txtserverpath" /><br />
数据库用户名 <input type="text" name="txtuserid" /><br />
数据库密码 <input type="password" name="txtpassword" /><br />
数据库名 <input type="text" name="txtdatabase" /><br />
网站名称 <input type="text" name="txtwebname" /><br />
网站地址 <input type="text" name="txtwebdomain" /><br />
管理员用户名 <input type="text" name="txtadminname" /><br />
管理员密码 <input type="password" name="txtadminpwd" /><br />
<input type="submit" value="下一步" />
</form>
</body>
</html>
