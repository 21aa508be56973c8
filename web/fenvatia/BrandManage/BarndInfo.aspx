<%@ Page Language="C#" Inherits="fenvatia_BrandManage_BarndInfo" %>
<html>
<head><title>查看品牌</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
品牌名称 <asp:Label ID="LbB_Type" runat="server" /><br />
类别 <asp:Label ID="lbPT_Name" runat="server" /><br />
添加时间 <asp:Label ID="lbB_AddTime" runat="server" /><br />
点击数 <asp:Label ID="lbB_ClickNum" runat="server" /><br />
留言数 <asp:Label ID="lbB_MessageNum" runat="server" /><br />
静态页 <asp:Label ID="lbB_HtmlPage" runat="server" /><br />
说明 <asp:Label ID="lbB_Reamrk" runat="server" /><br />
会员 <asp:Label ID="lbU_Name" runat="server" /><br />
公司 <asp:Label ID="lbUI_Name" runat="server" /><br />
电话 <asp:Label ID="lbUI_LinkTelephone" runat="server" /><br />
传真 <asp:Label ID="lbUI_Fax" runat="server" /><br />
手机 <asp:Label ID="lbUI_Mobil" runat="server" /><br />
审核状态 <asp:Label ID="lblMessage" runat="server" /><br />
<input type="hidden" id="Email" runat="server" /><input type="hidden" id="A_ID" runat="server" /><input type="hidden" id="U_ID" runat="server" />
<asp:RadioButton ID="rbnoerror" runat="server" GroupName="err" Text="无错误" Checked="true" />
<asp:RadioButton ID="rbcommonerror" runat="server" GroupName="err" Text="一般错误" />
<asp:RadioButton ID="rbgravenesserror" runat="server" GroupName="err" Text="严重错误" /><br />
原因 <asp:TextBox ID="tbA_Reason" runat="server" TextMode="MultiLine" /><br />
建议 <asp:TextBox ID="tbA_Advice" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="Button2" runat="server" Text="通过审核" OnClick="Button2_Click" />
<asp:Button ID="Button1" runat="server" Text="审核不通过" OnClick="Button1_Click" />
</form>
</body>
</html>
