<%@ Page Language="C#" Inherits="fenvatia_ShowInfoManage_ShowTypeInfo" %>
<html>
<head><title>展会类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
上级类别 <asp:TextBox ID="tbpctname" runat="server" /><input type="hidden" id="hdctid" runat="server" /><input type="hidden" id="hdmtid" runat="server" /><br />
类别名称 <asp:TextBox ID="tbctname" runat="server" /><br />
模块 <asp:DropDownList ID="ddlmodul" runat="server" /><br />
<asp:Button ID="btadd" runat="server" Text="保存" OnClick="btadd_Click" />
</form>
</body>
</html>
