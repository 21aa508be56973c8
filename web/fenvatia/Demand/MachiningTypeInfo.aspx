<%@ Page Language="C#" Inherits="fenvatia_Demand_MachiningTypeInfo" %>
<html>
<head><title>加工类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
上级类别 <asp:TextBox ID="tbpmtname" runat="server" /><br />
类别名称 <asp:TextBox ID="tbmtname" runat="server" /><br />
所属模块 <asp:DropDownList ID="ddlmodul" runat="server" /><br />
<input type="hidden" id="hdmtid" runat="server" /><input type="hidden" id="hdbid" runat="server" />
<asp:Button ID="btadd" runat="server" Text="保存" OnClick="btadd_Click" />
</form>
</body>
</html>
