<%@ Page Language="C#" Inherits="fenvatia_ShowInfoManage_ShowInfoShow" %>
<html>
<head><title>展会信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="hdCIID" runat="server" /><input type="hidden" id="hdAID" runat="server" /><input type="hidden" id="U_ID" runat="server" /><input type="hidden" id="Email" runat="server" />
标题 <asp:Label ID="lbtitle" runat="server" /><br />
会员 <asp:Label ID="lbuname" runat="server" /><br />
类别 <asp:Label ID="lbctname" runat="server" /><br />
时间 <asp:Label ID="lbbegintime" runat="server" /> - <asp:Label ID="lbendtime" runat="server" /><br />
地点 <asp:Label ID="lbplace" runat="server" /><br />
主办 <asp:Label ID="lbsponsor" runat="server" /><br />
承办 <asp:Label ID="lbundertake" runat="server" /><br />
协办 <asp:Label ID="lbcoorganizor" runat="server" /><br />
发布时间 <asp:Label ID="lbaddtime" runat="server" /><br />
内容 <asp:Label ID="lbcontent" runat="server" /><br />
审核状态 <asp:Label ID="lblMessage" runat="server" /><br />
<asp:RadioButton ID="rbnoerror" runat="server" GroupName="err" Text="无错误" Checked="true" />
<asp:RadioButton ID="rbcommonerror" runat="server" GroupName="err" Text="一般错误" />
<asp:RadioButton ID="rbgravenesserror" runat="server" GroupName="err" Text="严重错误" /><br />
原因 <textarea id="tareason" runat="server"></textarea><br />
建议 <textarea id="taadvice" runat="server"></textarea><br />
<asp:Button ID="btAuditing" runat="server" Text="审核通过" OnClick="btAuditing_Click" />
<asp:Button ID="btadd" runat="server" Text="审核不通过" OnClick="btadd_Click" />
</form>
</body>
</html>
