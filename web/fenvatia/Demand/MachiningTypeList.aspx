<%@ Page Language="C#" Inherits="fenvatia_Demand_MachiningTypeList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>加工类别管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3 id="caption" runat="server">加工类别列表</h3>
<asp:LinkButton ID="lnkAdd" runat="server" Text="添加类别" OnClick="lnkAdd_Click" />
<asp:LinkButton ID="lnkA" runat="server" Text="添加子类别" Visible="false" OnClick="lnkA_Click" />
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="MT_ID" OnRowCommand="gvlist_RowCommand" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="MT_ID" HeaderText="编号" />
<asp:HyperLinkField DataTextField="MT_Name" HeaderText="类别名称" DataNavigateUrlFields="MT_ID" DataNavigateUrlFormatString="MachiningTypeList.aspx?MT_ParentID={0}" />
<asp:HyperLinkField Text="添加子类别" DataNavigateUrlFields="MT_ID" DataNavigateUrlFormatString="MachiningTypeInfo.aspx?MT_ID={0}&amp;Type=0" />
<asp:BoundField DataField="M_CName" HeaderText="所属模块" />
<asp:HyperLinkField Text="编辑" DataNavigateUrlFields="MT_ID" DataNavigateUrlFormatString="MachiningTypeInfo.aspx?MT_ID={0}&amp;Type=1" />
<asp:ButtonField Text="删除" CommandName="del" />
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" />
<asp:LinkButton ID="lnkDel" runat="server" Text="删除所选" OnClick="lnkDel_Click" />
<uc1:page ID="page1" runat="server" />
</form>
</body>
</html>
