<%@ Page Language="C#" Inherits="fenvatia_engaggeinfo_list" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>招聘信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
职位 <asp:TextBox ID="txtTitle" runat="server" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1" Text="全部" /><asp:ListItem Value="A_IsAudited=1" Text="审核通过" /><asp:ListItem Value="A_IsAudited=0" Text="审核未通过" /><asp:ListItem Value="A_IsAudited is null" Text="未审核" /></asp:DropDownList>
<asp:Button ID="btnFind" runat="server" Text="查询" OnClick="btnFind_Click" />
<asp:GridView ID="GV1" runat="server" AutoGenerateColumns="false" DataKeyNames="EI_ID,U_ID,U_Email,EI_Job,A_ID" OnRowCommand="GV1_RowCommand" OnRowDataBound="GV1_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="EI_Job" HeaderText="职位" />
<asp:BoundField DataField="P_Name" HeaderText="岗位" />
<asp:BoundField DataField="UI_Name" HeaderText="公司" />
<asp:BoundField DataField="C_Name" HeaderText="城市" />
<asp:BoundField DataField="EI_AddDate" HeaderText="发布时间" />
<asp:ButtonField Text="查看" CommandName="look" />
<asp:ButtonField DataTextField="A_IsAudited" CommandName="shenhe" HeaderText="审核" />
<asp:ButtonField DataTextField="EI_Vouch" CommandName="tj" HeaderText="推荐" />
</Columns>
</asp:GridView>
<asp:Label ID="lbmanage" runat="server" /><br />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click1" />
<uc1:page ID="Page1" runat="server" />
</form>
</body>
</html>
