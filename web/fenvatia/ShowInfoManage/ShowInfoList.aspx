<%@ Page Language="C#" Inherits="fenvatia_ShowInfoManage_ShowInfoList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>展会信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
标题 <asp:TextBox ID="tbtitle" runat="server" />
<asp:DropDownList ID="ddltype" runat="server"><asp:ListItem Value="-1" Text="全部" /><asp:ListItem Value="1" Text="审核通过" /><asp:ListItem Value="0" Text="审核未通过" /></asp:DropDownList>
<asp:DropDownList ID="DropDownList1" runat="server" />
<asp:Button ID="btFind" runat="server" Text="查询" OnClick="btFind_Click" />
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="SHI_ID,A_ID,U_ID,U_Email,SHI_Title" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="SHI_ID" HeaderText="编号" />
<asp:BoundField DataField="U_Name" HeaderText="会员" />
<asp:HyperLinkField DataTextField="SHI_Title" DataNavigateUrlFields="SHI_ID" DataNavigateUrlFormatString="ShowInfoShow.aspx?shi={0}" HeaderText="标题" />
<asp:BoundField DataField="SHI_AddTime" HeaderText="发布时间" />
<asp:ButtonField DataTextField="A_IsAudited" CommandName="SetAuditing" HeaderText="审核" />
<asp:ButtonField DataTextField="SHI_IsCommend" CommandName="SetCommend" HeaderText="推荐" />
<asp:BoundField DataField="U_Email" HeaderText="邮箱" />
<asp:HyperLinkField Text="查看" DataNavigateUrlFields="SHI_ID" DataNavigateUrlFormatString="ShowInfoShow.aspx?shi={0}" />
<asp:ButtonField Text="删除" CommandName="del" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" /><br />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" />
<uc1:page ID="page1" runat="server" />
</form>
</body>
</html>
