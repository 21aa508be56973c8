<%@ Page Language="C#" Inherits="fenvatia_FinanceManage_InvoiceList" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>发票信息管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
抬头 <asp:TextBox ID="txtTitle" runat="server" /> 姓名 <asp:TextBox ID="txtname" runat="server" /> 产品 <asp:TextBox ID="txtproduct" runat="server" />
<asp:Button ID="btnFind" runat="server" Text="查询" OnClick="btnFind_Click" />
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" DataKeyNames="I_ID" OnRowDataBound="gvList_RowDataBound" OnRowCommand="gvList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="I_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="I_Title" HeaderText="抬头" />
<asp:BoundField DataField="I_Name" HeaderText="姓名" />
<asp:BoundField DataField="I_Product" HeaderText="产品" />
<asp:BoundField DataField="I_Money" HeaderText="金额" />
<asp:BoundField DataField="I_Addtime" HeaderText="时间" />
<asp:HyperLinkField DataNavigateUrlFields="I_ID" DataNavigateUrlFormatString="InvoiceInfo.aspx?I_ID={0}" Text="查看" />
<asp:ButtonField CommandName="del" Text="删除" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<uc1:page ID="Page1" runat="server" />
<asp:Button ID="Button3" runat="server" Text="删除所选" OnClick="Button3_Click" />
</form>
</body>
</html>
