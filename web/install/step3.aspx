<%@ Page Language="C#" Inherits="install_step3" %>
<html>
<head><title>安装向导 - 创建数据库</title></head>
<body>
<h1>第三步：创建数据表并写入初始数据</h1>
<form id="form1" runat="server">
<asp:Button ID="btnrun" runat="server" Text="开始安装" OnClick="btnrun_Click" />
</form>
</body>
</html>
