<%@ Page Language="C#" Inherits="fenvatia_SEO_Default" %>
<html>
<head><title>SEO设置</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
页面 <asp:DropDownList ID="ddlmodel" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlmodel_SelectedIndexChanged" /><br />
标题 <asp:TextBox ID="tbtitle" runat="server" /><br />
描述 <asp:TextBox ID="tbdsp" runat="server" TextMode="MultiLine" /><br />
关键字 <asp:TextBox ID="tbkw" runat="server" /><br />
搜索引擎收录 <asp:RadioButton ID="rbisuse" runat="server" GroupName="robots" Text="允许" Checked="true" />
<asp:RadioButton ID="rbuse" runat="server" GroupName="robots" Text="不允许" /><br />
<input type="hidden" id="NavValue" runat="server" />
<asp:Button ID="btnset" runat="server" Text="设置" OnClick="btnset_Click" />
</form>
</body>
</html>
