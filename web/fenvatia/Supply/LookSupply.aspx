<%@ Page Language="C#" Inherits="fenvatia_Supply_LookSupply" %>
<html>
<head id="Head1" runat="server"><title>查看供求信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
标题 <asp:Label ID="lbSD_Title" runat="server" /><br />
类型 <asp:Label ID="lbtype" runat="server" /><br />
类别 <asp:Label ID="lbname" runat="server" /><br />
会员 <asp:Label ID="lbU_Name" runat="server" /><br />
发布时间 <asp:Label ID="lbdate" runat="server" /><br />
<asp:Image ID="Image1" runat="server" /><br />
说明 <asp:Label ID="lbdescription" runat="server" /><br />
公司 <asp:Label ID="lbUI_Name" runat="server" /><br />
电话 <asp:Label ID="lbUI_LinkTelephone" runat="server" /><br />
传真 <asp:Label ID="lbUI_Fax" runat="server" /><br />
手机 <asp:Label ID="lbUI_Mobil" runat="server" /><br />
审核状态 <asp:Label ID="lblMessage" runat="server" /><br />
原因 <asp:Label ID="lbrea" runat="server" /><br />
建议 <asp:Label ID="lbjianyi" runat="server" /><br />
<input type="hidden" id="Email" runat="server" /><input type="hidden" id="A_ID" runat="server" /><input type="hidden" id="U_ID" runat="server" />
<asp:Button ID="btnAuditing" runat="server" Text="通过审核" OnClick="btnAuditing_Click" />
<asp:Button ID="Button3" runat="server" Text="返回" OnClick="Button3_Click" /><br />
<asp:RadioButton ID="rbnoerror" runat="server" GroupName="err" Text="无错误" Checked="true" />
<asp:RadioButton ID="rbcommonerror" runat="server" GroupName="err" Text="一般错误" />
<asp:RadioButton ID="rbgravenesserror" runat="server" GroupName="err" Text="严重错误" /><br />
原因 <asp:TextBox ID="tbA_Reason" runat="server" TextMode="MultiLine" /><br />
建议 <asp:TextBox ID="tbA_Advice" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="Button1" runat="server" Text="审核不通过" OnClick="Button1_Click" />
<asp:Button ID="Btnexit" runat="server" Text="返回" OnClick="Btnexit_Click" />
</form>
</body>
</html>
