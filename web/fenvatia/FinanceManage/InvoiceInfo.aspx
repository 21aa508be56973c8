<%@ Page Language="C#" Inherits="fenvatia_FinanceManage_InvoiceInfo" %>
<html>
<head id="Head1" runat="server"><title>发票信息</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>姓名</td><td><asp:Label ID="lbname" runat="server" /></td></tr>
<tr><td>地址</td><td><asp:Label ID="lbaddress" runat="server" /></td></tr>
<tr><td>邮编</td><td><asp:Label ID="lbpostcode" runat="server" /></td></tr>
<tr><td>金额</td><td><asp:Label ID="lbmoney" runat="server" /></td></tr>
<tr><td>抬头</td><td><asp:Label ID="lbtitle" runat="server" /></td></tr>
<tr><td>产品</td><td><asp:Label ID="lbproduct" runat="server" /></td></tr>
<tr><td>时间</td><td><asp:Label ID="lbtime" runat="server" /></td></tr>
<tr><td id="Td1" runat="server">内容</td><td><asp:Label ID="lbcontent" runat="server" /></td></tr>
</table>
<asp:Button ID="Button1" runat="server" Text="返回" OnClick="Button1_Click" />
</form>
</body>
</html>
