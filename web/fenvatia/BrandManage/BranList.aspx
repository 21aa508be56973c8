<%@ Page Language="C#" Inherits="fenvatia_BrandManage_BranList" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>品牌管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="Form1" runat="server">
品牌名称 <asp:TextBox ID="brandtype" runat="server" />
<asp:DropDownList ID="ddlType" runat="server">
<asp:ListItem Value="-1">全部</asp:ListItem>
<asp:ListItem Value="A_ID is null">未审核</asp:ListItem>
<asp:ListItem Value="A_IsAudited=1">通过审核</asp:ListItem>
<asp:ListItem Value="A_IsAudited=0">审核未通过</asp:ListItem>
<asp:ListItem Value="B_Vouch=1">推荐</asp:ListItem>
</asp:DropDownList>
<asp:Button ID="Button4" runat="server" Text="查询" OnClick="Button4_Click" />
<asp:GridView ID="GV1" runat="server" AutoGenerateColumns="false" DataKeyNames="B_ID,A_ID,U_ID,U_Email,B_Type" OnRowCommand="GV1_RowCommand" OnRowDataBound="GV1_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:HyperLinkField Text="查看" DataNavigateUrlFields="B_ID" DataNavigateUrlFormatString="BarndInfo.aspx?B_ID={0}" />
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="B_Type" HeaderText="品牌名称" />
<asp:BoundField DataField="PT_Name" HeaderText="类别" />
<asp:BoundField DataField="U_Name" HeaderText="会员" />
<asp:BoundField DataField="addtime" HeaderText="添加时间" />
<asp:ButtonField DataTextField="A_IsAudited" CommandName="shenhe" HeaderText="审核" />
<asp:ButtonField DataTextField="B_Vouch" CommandName="tuijian" HeaderText="推荐" />
</Columns>
</asp:GridView>
<asp:Label ID="lbmanage" runat="server" />
<asp:Button ID="Btndel" runat="server" Text="删除所选" OnClick="Btndel_Click" />
<uc1:page ID="Page1" runat="server" />
</form>
</body>
</html>
