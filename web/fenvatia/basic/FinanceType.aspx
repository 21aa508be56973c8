<%@ Page Language="C#" Inherits="fenvatia_basic_FinanceType" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>财务类别管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="FT_ID" OnRowDataBound="gvlist_RowDataBound" OnRowCommand="gvlist_RowCommand">
<Columns>
<asp:BoundField DataField="FT_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="FT_Type" HeaderText="类别" />
<asp:ButtonField CommandName="up" Text="修改" />
<asp:ButtonField CommandName="del" Text="删除" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<uc1:page ID="Page1" runat="server" />
<p>添加：类别 <asp:TextBox ID="txtName" runat="server" /> <asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></p>
<input type="hidden" id="va" runat="server" /><input type="hidden" id="key" runat="server" />
<p>修改：类别 <asp:TextBox ID="name" runat="server" /> <asp:Button ID="Button3" runat="server" Text="修改" OnClick="Button3_Click" /></p>
</form>
</body>
</html>
