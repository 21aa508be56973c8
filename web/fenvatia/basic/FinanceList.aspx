<%@ Page Language="C#" Inherits="fenvatia_basic_FinanceList" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>财务信息管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="F_ID" OnRowDataBound="gvlist_RowDataBound" OnRowCommand="gvlist_RowCommand">
<Columns>
<asp:BoundField DataField="F_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="FT_Type" HeaderText="财务类型" />
<asp:BoundField DataField="M_Money" HeaderText="金额" />
<asp:BoundField DataField="U_Name" HeaderText="会员" />
<asp:BoundField DataField="F_Remark" HeaderText="备注" />
<asp:BoundField DataField="addtime" HeaderText="时间" />
<asp:ButtonField CommandName="up" Text="修改" />
<asp:ButtonField CommandName="del" Text="删除" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<uc1:page ID="Page1" runat="server" />
<p>添加：类型 <asp:DropDownList ID="ddlRose" runat="server" /> 金额 <input type="text" id="txtname" runat="server" />
会员 <asp:TextBox ID="txtuser" runat="server" /> 备注 <asp:TextBox ID="txtbeizhu" runat="server" />
<asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></p>
<input type="hidden" id="va" runat="server" /><input type="hidden" id="key" runat="server" />
<p>修改：类型 <asp:DropDownList ID="ddlUpdate" runat="server" /> 金额 <input type="text" id="txtNewPwd" runat="server" />
会员 <asp:TextBox ID="txtuser1" runat="server" /> 备注 <asp:TextBox ID="txtbeizhu1" runat="server" />
<asp:Button ID="Button2" runat="server" Text="修改" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
