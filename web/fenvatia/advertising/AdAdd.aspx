<%@ Page Language="C#" Inherits="advertising_AdAdd" %>
<html>
<head><title>广告条</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
广告名称 <asp:TextBox ID="tbadname" runat="server" /><br />
广告位 <asp:DropDownList ID="ddladplace" runat="server" /><br />
链接地址 <asp:TextBox ID="tbhladress" runat="server" /><br />
<asp:RadioButton ID="rbnote" runat="server" Checked="true" GroupName="adtype" Text="文字" />
<asp:RadioButton ID="rbpic" runat="server" GroupName="adtype" Text="图片" />
<asp:RadioButton ID="rbswf" runat="server" GroupName="adtype" Text="动画" /><br />
<asp:RadioButton ID="rbnewwin" runat="server" Checked="true" GroupName="opentype" Text="新窗口" />
<asp:RadioButton ID="rboldwin" runat="server" GroupName="opentype" Text="原窗口" /><br />
文字 <asp:TextBox ID="tbadnote" runat="server" />
字体 <asp:TextBox ID="txtfont" runat="server" />
颜色 <asp:TextBox ID="txtcolor" runat="server" />
字号 <asp:TextBox ID="txtsize" runat="server" /><br />
<asp:RadioButton ID="rburllink" runat="server" Checked="true" GroupName="picsource" Text="图片地址" /> <asp:TextBox ID="tbpicaddress" runat="server" /><br />
<asp:RadioButton ID="rbupload" runat="server" GroupName="picsource" Text="上传" /> <input type="file" id="Fileload" runat="server" />
<asp:TextBox ID="FileAddress" runat="server" /><input type="hidden" id="Fileloadid" runat="server" /><input type="hidden" id="imagetype" runat="server" /><br />
宽 <asp:TextBox ID="txtwidth" runat="server" />
高 <asp:TextBox ID="txthigh" runat="server" />
图片文字 <asp:TextBox ID="txtletter" runat="server" /><br />
说明 <asp:TextBox ID="tbadalt" runat="server" /><br />
<asp:Button ID="btadadd" runat="server" Text="保存" OnClick="btadadd_Click" />
</form>
</body>
</html>
