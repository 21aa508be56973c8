<%@ Page Language="C#" Inherits="fenvatia_basic_UserGradePopedom" %>
<html>
<head><title>会员等级权限</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
等级 <asp:Label ID="lbusergradetype" runat="server" /><br />
网店 <asp:RadioButton ID="rbshopyes" runat="server" GroupName="shop" Text="是" Checked="true" /><asp:RadioButton ID="rbshopno" runat="server" GroupName="shop" Text="否" /><br />
留言 <asp:RadioButton ID="rbmessageyes" runat="server" GroupName="message" Text="是" Checked="true" /><asp:RadioButton ID="rbmessageno" runat="server" GroupName="message" Text="否" /><br />
联系方式 <asp:RadioButton ID="rblinkmathodyes" runat="server" GroupName="linkmathod" Text="是" Checked="true" /><asp:RadioButton ID="rblinkmathodno" runat="server" GroupName="linkmathod" Text="否" /><br />
刷新间隔 <asp:TextBox ID="refashtime" runat="server" /><br />
每天刷新次数 <asp:TextBox ID="refashtimes" runat="server" /><br />
每次刷新条数 <asp:TextBox ID="refashnum" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
</form>
</body>
</html>
