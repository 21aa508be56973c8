<%@ Page Language="C#" Inherits="fenvatia_InviteBusinessman_InfoList" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>招商代理信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
标题 <asp:TextBox ID="txtTitle" runat="server" />
<asp:DropDownList ID="ddlType" runat="server"><asp:ListItem Value="-1" Text="全部" /><asp:ListItem Value="=1" Text="审核通过" /><asp:ListItem Value="=0" Text="审核未通过" /><asp:ListItem Value="is null" Text="未审核" /></asp:DropDownList>
<asp:DropDownList ID="DropDownList1" runat="server" />
<asp:Button ID="btnFind" runat="server" Text="查询" OnClick="btnFind_Click" />
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" DataKeyNames="IBI_ID,IBI_Sign,U_ID,U_Email,IBI_Title,A_ID" OnRowCommand="gvList_RowCommand" OnRowDataBound="gvList_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="IBI_ID" HeaderText="编号" />
<asp:BoundField DataField="IBI_Title" HeaderText="标题" />
<asp:BoundField DataField="U_Name" HeaderText="会员" />
<asp:BoundField DataField="UI_Name" HeaderText="公司" />
<asp:BoundField DataField="IBI_PublishDate" HeaderText="发布时间" />
<asp:ButtonField DataTextField="A_IsAudited" CommandName="Audited" HeaderText="审核" />
<asp:ButtonField DataTextField="IBI_Vouch" CommandName="vouch" HeaderText="推荐" />
<asp:HyperLinkField Text="查看" DataNavigateUrlFields="IBI_ID" DataNavigateUrlFormatString="Details.aspx?IBI_ID={0}" />
<asp:ButtonField Text="删除" CommandName="del" />
</Columns>
</asp:GridView>
<asp:Label ID="lbmanage" runat="server" /><br />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click1" />
<uc1:page ID="Page1" runat="server" />
</form>
</body>
</html>
