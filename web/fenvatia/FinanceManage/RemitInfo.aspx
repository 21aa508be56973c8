<%@ Page Language="C#" Inherits="fenvatia_FinanceManage_RemitInfo" %>
<html>
<head id="Head1" runat="server"><title>汇款确认信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>汇款人</td><td><asp:Label ID="lbname" runat="server" /></td></tr>
<tr><td id="Td1" runat="server">Email</td><td><asp:Label ID="lbemail" runat="server" /></td></tr>
<tr><td id="Td2" runat="server">电话</td><td><asp:Label ID="lbtephone" runat="server" /></td></tr>
<tr><td id="Td3" runat="server">银行</td><td><asp:Label ID="lbbank" runat="server" /></td></tr>
<tr><td id="Td4" runat="server">汇款账号</td><td><asp:Label ID="lbcode" runat="server" /></td></tr>
<tr><td id="Td5" runat="server">收款账号</td><td><asp:Label ID="lbccode" runat="server" /></td></tr>
<tr><td id="Td6" runat="server">收款人</td><td><asp:Label ID="lbsname" runat="server" /></td></tr>
<tr><td id="Td7" runat="server">金额</td><td><asp:Label ID="lbmoney" runat="server" /></td></tr>
<tr><td id="Td8" runat="server">汇款时间</td><td><asp:Label ID="lbtime" runat="server" /></td></tr>
<tr><td id="Td9" runat="server" colspan="2">
<input type="hidden" id="A_ID" runat="server" /><input type="hidden" id="Email" runat="server" /><input type="hidden" id="U_ID" runat="server" /><input type="hidden" id="IsPay" runat="server" /><input type="hidden" id="A_IsAudited" runat="server" />
审核状态 <asp:Label ID="lbmessage" runat="server" /><br />
<asp:Button ID="Button2" runat="server" Text="审核通过" OnClick="Button2_Click" />
<asp:Button ID="Button4" runat="server" Text="返回" OnClick="Button1_Click1" /><br />
原因 <asp:TextBox ID="tbA_Reason" runat="server" TextMode="MultiLine" /><br />
建议 <asp:TextBox ID="tbA_Advice" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="Button1" runat="server" Text="审核不通过" OnClick="Button1_Click" />
<asp:Button ID="Btnexit" runat="server" Text="返回" OnClick="Btnexit_Click" />
</td></tr>
</table>
</form>
</body>
</html>
