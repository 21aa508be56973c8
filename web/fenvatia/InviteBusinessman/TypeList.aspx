<%@ Page Language="C#" Inherits="fenvatia_InviteBusinessman_TypeList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>招商代理类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3 id="caption" runat="server">招商代理类别列表</h3>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="IT_ID" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="IT_ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="IT_Name" DataNavigateUrlFields="IT_ID" DataNavigateUrlFormatString="TypeList.aspx?IT_ParentID={0}" HeaderText="类别名称" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="IT_ID" DataNavigateUrlFormatString="TyepInfo.aspx?IT_ID={0}&Type=0" />
<asp:BoundField DataField="M_CName" HeaderText="模块" />
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="IT_ID" DataNavigateUrlFormatString="TyepInfo.aspx?IT_ID={0}&Type=1" />
<asp:ButtonField Text="删除" CommandName="del" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" /><br />
<input type="checkbox" id="chkAll" runat="server" />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" />
<asp:Button ID="lnkAdd" runat="server" Text="添加" OnClick="lnkAdd_Click" />
<asp:Button ID="lnkA" runat="server" Text="添加子类别" Visible="false" OnClick="lnkA_Click" />
<uc1:page ID="page1" runat="server" />
</form>
</body>
</html>
