<%@ Page Language="C#" Inherits="fenvatia_ShowInfoManage_ShowTypeList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>展会类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3 id="caption" runat="server">展会类别列表</h3>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="SHT_ID" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="SHT_ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="SHT_Name" DataNavigateUrlFields="SHT_ID" DataNavigateUrlFormatString="ShowTypeList.aspx?SHT_ParentID={0}" HeaderText="类别名称" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="SHT_ID" DataNavigateUrlFormatString="ShowTypeInfo.aspx?SHT_ID={0}&Type=0" />
<asp:BoundField DataField="M_CName" HeaderText="模块" />
<asp:HyperLinkField Text="修改" DataNavigateUrlFields="SHT_ID" DataNavigateUrlFormatString="ShowTypeInfo.aspx?SHT_ID={0}&Type=1" />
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
