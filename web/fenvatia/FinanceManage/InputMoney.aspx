<%@ Page Language="C#" Inherits="fenvatia_FinanceManage_InputMoney" %>
<html>
<head id="Head1" runat="server"><title>会员充值</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="Form1" runat="server">
<input type="hidden" id="U_ID" runat="server" /><input type="hidden" id="Email" runat="server" />
充值方式 <asp:DropDownList ID="ddlRose" runat="server" /><br />
财务类别 <asp:DropDownList ID="dfinance" runat="server" /><br />
金额 <asp:TextBox ID="txtmoney" runat="server" /><br />
<asp:Button ID="button1" runat="server" Text="充值" OnClick="button1_Click1" />
</form>
</body>
</html>
