<%@ Page Language="C#" Inherits="fenvatia_Define_BBS" %>
<html>
<head><title>论坛整合设置</title></head>
<body>
<form id="form1" runat="server">
论坛编号 <asp:TextBox ID="tbid" runat="server" /><br />
密钥 <asp:TextBox ID="tbpasswordkey" runat="server" /><br />
域名 <asp:TextBox ID="tbdomain" runat="server" /><br />
连接字符串 <asp:TextBox ID="tbconnectionstring" runat="server" /><br />
论坛地址 <asp:TextBox ID="tburl" runat="server" /><br />
<asp:RadioButton ID="rbstate" runat="server" GroupName="state" Text="开启" />
<asp:RadioButton ID="rbnotstate" runat="server" GroupName="state" Text="关闭" /><br />
<asp:Button ID="btnok" runat="server" Text="保存" OnClick="btnok_Click" />
</form>
</body>
</html>
