<%@ Page Language="C#" Inherits="fenvatia_Surrogate_ServiceList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>服务信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="Form1" runat="server">
标题 <asp:TextBox ID="txtname" runat="server" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1" Text="全部" /><asp:ListItem Value="A_IsAudited=1" Text="审核通过" /><asp:ListItem Value="A_IsAudited=0" Text="审核未通过" /><asp:ListItem Value="A_IsAudited is null" Text="未审核" /></asp:DropDownList>
<asp:DropDownList ID="DropDownList1" runat="server" />
<asp:Button ID="Button4" runat="server" Text="查询" OnClick="Button4_Click" />
<asp:GridView ID="gvsurrogatelist" runat="server" AutoGenerateColumns="false" DataKeyNames="S_ID,S_Flag,U_ID,U_Email,S_Title,A_ID" OnRowCommand="gvsurrogatelist_RowCommand" OnRowDataBound="gvsurrogatelist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="ST_Name" HeaderText="类别" />
<asp:BoundField DataField="S_Title" HeaderText="标题" />
<asp:BoundField DataField="U_Name" HeaderText="会员" />
<asp:BoundField DataField="UI_Name" HeaderText="公司" />
<asp:BoundField DataField="S_AddTime" HeaderText="发布时间" />
<asp:ButtonField DataTextField="A_IsAudited" CommandName="shenhe" HeaderText="审核" />
<asp:ButtonField DataTextField="S_Vouch" CommandName="tj" HeaderText="推荐" />
<asp:ButtonField Text="查看" CommandName="look" />
</Columns>
</asp:GridView>
<asp:Label ID="lbmanage" runat="server" /><br />
<asp:Button ID="Btndel" runat="server" Text="删除" OnClick="Btndel_Click" />
<uc1:page ID="Page1" runat="server" />
</form>
</body>
</html>
