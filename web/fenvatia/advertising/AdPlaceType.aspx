<%@ Page Language="C#" Inherits="fenvatia_advertising_AdPlaceType" %>
<html>
<head><title>广告位类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
上级类别 <asp:TextBox ID="tbpadtypename" runat="server" /><input type="hidden" id="adtypeid" runat="server" /><br />
类别名称 <asp:TextBox ID="tbadtypename" runat="server" /><br />
说明 <asp:TextBox ID="tbadtypeexp" runat="server" /><br />
<asp:Button ID="btadd" runat="server" Text="保存" OnClick="btadd_Click" />
<input type="button" id="btcancoo" runat="server" value="取消" onserverclick="btcancoo_ServerClick" />
</form>
</body>
</html>
