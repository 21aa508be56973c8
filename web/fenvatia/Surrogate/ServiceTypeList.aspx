<%@ Page Language="C#" Inherits="fenvatia_Surrogate_ServiceTypeList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>服务类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3 id="caption" runat="server">服务类别列表</h3>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="ST_ID" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="ST_ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="ST_Name" DataNavigateUrlFields="ST_ID" DataNavigateUrlFormatString="ServiceTypeList.aspx?ST_ParentID={0}" HeaderText="类别名称" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="ST_ID" DataNavigateUrlFormatString="ServiceTypeInfo.aspx?ST_ID={0}&Type=0" />
<asp:BoundField DataField="M_CName" HeaderText="模块" />
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="ST_ID" DataNavigateUrlFormatString="ServiceTypeInfo.aspx?ST_ID={0}&Type=1" />
<asp:ButtonField Text="删除" CommandName="del" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" /><br />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" />
<asp:Button ID="lnkAdd" runat="server" Text="添加" OnClick="lnkAdd_Click" />
<asp:Button ID="lnkA" runat="server" Text="添加子类别" Visible="false" OnClick="lnkA_Click" />
<uc1:page ID="page1" runat="server" />
</form>
</body>
</html>
