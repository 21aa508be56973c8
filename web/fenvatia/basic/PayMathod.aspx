<%@ Page Language="C#" Inherits="fenvatia_basic_PayMathod" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>支付方式管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="PM_ID" OnRowDataBound="gvlist_RowDataBound" OnRowCommand="gvlist_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="PM_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="PM_Name" HeaderText="名称" />
<asp:BoundField DataField="PM_Remark" HeaderText="说明" />
<asp:ButtonField CommandName="up" Text="修改" />
<asp:ButtonField CommandName="del" Text="删除" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<uc1:page ID="Page1" runat="server" />
<asp:Button ID="Button3" runat="server" Text="删除所选" OnClick="Button3_Click" />
<p>添加：名称 <asp:TextBox ID="txtName" runat="server" /> 说明 <asp:TextBox ID="remark" runat="server" />
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></p>
<input type="hidden" id="Hidden2" runat="server" /><input type="hidden" id="key" runat="server" />
<p>修改：名称 <asp:TextBox ID="txtUpdate" runat="server" /> 说明 <asp:TextBox ID="remark1" runat="server" />
<asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
