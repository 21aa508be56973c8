<%@ Page Language="C#" Inherits="fenvatia_ModuleManage_ModuleList" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>模块管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" DataKeyNames="M_ID,M_PID" OnRowDataBound="gvList_RowDataBound" OnRowCommand="gvList_RowCommand">
<Columns>
<asp:BoundField DataField="M_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="M_EName" HeaderText="英文名" />
<asp:BoundField DataField="M_CName" HeaderText="中文名" />
<asp:BoundField DataField="M_Order" HeaderText="排序" />
<asp:BoundField DataField="M_PName" HeaderText="所属模块" />
<asp:BoundField DataField="M_PID" HeaderText="上级编号" />
<asp:TemplateField HeaderText="子模块" />
<asp:TemplateField HeaderText="模板" />
<asp:ButtonField CommandName="state" DataTextField="M_State" HeaderText="状态" />
<asp:BoundField DataField="M_State" HeaderText="启用" />
<asp:ButtonField CommandName="del" Text="删除" HeaderText="删除" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<uc1:page ID="Page1" runat="server" />
</form>
</body>
</html>
