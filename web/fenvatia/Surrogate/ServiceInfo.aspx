<%@ Page Language="C#" Inherits="fenvatia_Surrogate_ServiceInfo" %>
<html>
<head id="Head1" runat="server"><title>服务信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="U_ID" runat="server" /><input type="hidden" id="A_ID" runat="server" /><input type="hidden" id="Email" runat="server" />
标题 <asp:Label ID="lbtitle" runat="server" /><br />
会员 <asp:Label ID="lbname" runat="server" /> <asp:Label ID="lbUI_Name" runat="server" /><br />
类别 <asp:Label ID="lbstid" runat="server" /><br />
发布时间 <asp:Label ID="lbaddtime" runat="server" /> 截止 <asp:Label ID="lbendtime" runat="server" /><br />
<asp:Image ID="Image1" runat="server" /><br />
内容 <asp:Label ID="lbcontent" runat="server" /><br />
审核状态 <asp:Label ID="lblMessage" runat="server" /><br />
建议 <asp:Label ID="lbrea" runat="server" /> 原因 <asp:Label ID="lbjianyi" runat="server" /><br />
<asp:RadioButton ID="rbnoerror" runat="server" GroupName="err" Text="无错误" Checked="true" />
<asp:RadioButton ID="rbcommonerror" runat="server" GroupName="err" Text="一般错误" />
<asp:RadioButton ID="rbgravenesserror" runat="server" GroupName="err" Text="严重错误" /><br />
原因 <asp:TextBox ID="tbA_Reason" runat="server" TextMode="MultiLine" /><br />
建议 <asp:TextBox ID="tbA_Advice" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="btnAuditing" runat="server" Text="审核通过" OnClick="btnAuditing_Click" />
<asp:Button ID="Button1" runat="server" Text="审核不通过" OnClick="Button1_Click" />
<asp:Button ID="Button3" runat="server" Text="返回" OnClick="Button3_Click" />
</form>
</body>
</html>
