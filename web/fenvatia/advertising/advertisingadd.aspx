<%@ Page Language="C#" Inherits="advertising_advertisingadd" %>
<html>
<head><title>广告位</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
广告位名称 <asp:TextBox ID="tbadplacename" runat="server" /><br />
类别编号 <input type="text" id="adtypeid" runat="server" /> <span id="newsadtype" runat="server"></span><br />
<asp:RadioButton ID="rbusetrue" runat="server" Checked="true" GroupName="isuse" Text="启用" />
<asp:RadioButton ID="rbusefalse" runat="server" GroupName="isuse" Text="不启用" /><br />
说明 <asp:TextBox ID="tbadplacealt" runat="server" /><br />
<asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
<input type="button" id="btcancle" runat="server" value="取消" onserverclick="btcancle_ServerClick" />
</form>
</body>
</html>
