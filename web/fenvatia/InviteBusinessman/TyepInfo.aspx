<%@ Page Language="C#" Inherits="fenvatia_InviteBusinessman_TyepInfo" %>
<html>
<head><title>招商代理类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
上级类别 <asp:TextBox ID="tbpitname" runat="server" /><input type="hidden" id="hditid" runat="server" /><input type="hidden" id="hdbid" runat="server" /><br />
类别名称 <asp:TextBox ID="tbitname" runat="server" /><br />
模块 <asp:DropDownList ID="ddlmodul" runat="server" /><br />
<asp:Button ID="btadd" runat="server" Text="保存" OnClick="btadd_Click" /> <input type="button" id="btcancol" runat="server" value="取消" />
</form>
</body>
</html>
