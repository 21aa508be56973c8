<%@ Page Language="C#" Inherits="fenvatia_Supply_list" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>供求信息管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="Form1" runat="server">
标题 <asp:TextBox ID="txtname" runat="server" />
<asp:DropDownList ID="ddlType" runat="server">
<asp:ListItem Value="-1">全部</asp:ListItem>
<asp:ListItem Value="A_ID is null">未审核</asp:ListItem>
<asp:ListItem Value="A_IsAudited=1">通过审核</asp:ListItem>
<asp:ListItem Value="A_IsAudited=0">审核未通过</asp:ListItem>
<asp:ListItem Value="SD_Vouch=1">推荐</asp:ListItem>
</asp:DropDownList>
<asp:DropDownList ID="DropDownList1" runat="server" />
<asp:Button ID="Button4" runat="server" Text="查询" OnClick="Button4_Click" />
<asp:GridView ID="GV1" runat="server" AutoGenerateColumns="false" DataKeyNames="SD_ID,A_ID,U_ID,U_Email,SD_Title,SD_Flag" OnRowCommand="GV1_RowCommand" OnRowDataBound="GV1_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="U_Name" HeaderText="会员" />
<asp:BoundField DataField="SD_Title" HeaderText="标题" />
<asp:BoundField DataField="PT_Name" HeaderText="类别" />
<asp:BoundField DataField="UI_Name" HeaderText="公司" />
<asp:BoundField DataField="SD_PublishDate" HeaderText="发布时间" />
<asp:ButtonField DataTextField="A_IsAudited" CommandName="shenhe" HeaderText="审核" />
<asp:ButtonField DataTextField="SD_Vouch" CommandName="tj" HeaderText="推荐" />
<asp:HyperLinkField Text="查看" DataNavigateUrlFields="SD_ID" DataNavigateUrlFormatString="LookSupply.aspx?SD_ID={0}" />
</Columns>
</asp:GridView>
<asp:Label ID="lbmanage" runat="server" />
<asp:Button ID="Btndel" runat="server" Text="删除所选" OnClick="Btndel_Click" />
<uc1:page ID="Page1" runat="server" />
</form>
</body>
</html>
