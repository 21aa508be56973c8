<%@ Page Language="C#" Inherits="fenvatia_InviteBusinessman_Details" %>
<html>
<head><title><%=title%></title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="hidA_ID" runat="server" /><input type="hidden" id="U_ID" runat="server" /><input type="hidden" id="Email" runat="server" />
会员 <span id="UI_Name" runat="server"></span><br />
种类 <span id="IBI_Sign" runat="server"></span> 类别 <span id="lbname" runat="server"></span><br />
标题 <span id="IBI_Title" runat="server"></span><br />
<asp:Image ID="Image1" runat="server" /><br />
发布时间 <span id="IBI_PublishDate" runat="server"></span> 点击 <span id="IBI_ClickNum" runat="server"></span> 状态 <span id="IBI_Pause" runat="server"></span><br />
页面 <span id="IBI_HTMLPage" runat="server"></span><br />
地区 <span id="A_Area" runat="server"></span><br />
简介 <span id="IBI_Description" runat="server"></span><br />
说明 <span id="lbdescription" runat="server"></span><br />
支持 <span id="IBI_Support" runat="server"></span><br />
要求 <span id="IBI_Demand" runat="server"></span><br />
内容 <span id="IBI_Content" runat="server"></span><br />
公司 <span id="lbUI_Name" runat="server"></span> 电话 <span id="lbUI_LinkTelephone" runat="server"></span> 手机 <span id="lbUI_Mobil" runat="server"></span> 传真 <span id="lbUI_Fax" runat="server"></span><br />
审核状态 <asp:Label ID="lblMessage" runat="server" /><br />
建议 <span id="lbjianyi" runat="server"></span> 原因 <span id="lbrea" runat="server"></span><br />
<asp:RadioButton ID="rbnoerror" runat="server" GroupName="err" Text="无错误" Checked="true" />
<asp:RadioButton ID="rbcommonerror" runat="server" GroupName="err" Text="一般错误" />
<asp:RadioButton ID="rbgravenesserror" runat="server" GroupName="err" Text="严重错误" /><br />
原因 <textarea id="txtReason" runat="server"></textarea><br />
建议 <textarea id="txtAdvice" runat="server"></textarea><br />
<asp:Button ID="btnAuditing" runat="server" Text="审核通过" OnClick="btnAuditing_Click" />
<asp:Button ID="Button2" runat="server" Text="审核不通过" OnClick="Button2_Click" />
<asp:Button ID="Button1" runat="server" Text="返回" OnClick="Button1_Click" />
</form>
</body>
</html>
