<%@ Page Language="C#" Inherits="fenvatia_FinanceManage_RemitList" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>汇款确认信息管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
汇款人 <asp:TextBox ID="txtTitle" runat="server" /> 收款人 <asp:TextBox ID="txtname" runat="server" />
<asp:Button ID="btnFind" runat="server" Text="查询" OnClick="btnFind_Click" />
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" DataKeyNames="R_ID" OnRowDataBound="gvList_RowDataBound" OnRowCommand="gvList_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="R_ID" HeaderText="编号" />
<asp:BoundField DataField="U_ID" HeaderText="会员编号" />
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="R_Name" HeaderText="汇款人" />
<asp:BoundField DataField="R_RName" HeaderText="收款人" />
<asp:BoundField DataField="R_Bank" HeaderText="银行" />
<asp:BoundField DataField="R_Money" HeaderText="金额" />
<asp:BoundField DataField="R_Time" HeaderText="汇款时间" />
<asp:BoundField DataField="R_Email" HeaderText="Email" />
<asp:BoundField DataField="R_IsPay" HeaderText="充值" />
<asp:BoundField DataField="A_IsAudited" HeaderText="审核" />
<asp:HyperLinkField DataNavigateUrlFields="R_ID" DataNavigateUrlFormatString="RemitInfo.aspx?R_ID={0}" Text="查看" />
<asp:ButtonField CommandName="del" Text="删除" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<uc1:page ID="Page1" runat="server" />
<asp:Button ID="Button3" runat="server" Text="删除所选" OnClick="Button3_Click" />
</form>
</body>
</html>
