<%@ Page Language="C#" Inherits="fenvatia_advertising_AdPlaceTypeList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>广告位类别</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3 id="caption" runat="server">广告位类别列表</h3>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="AT_ID" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="AT_Name" HeaderText="类别名称" />
<asp:BoundField DataField="AT_Alt" HeaderText="说明" />
<asp:BoundField DataField="AT_PID" HeaderText="上级类别" />
<asp:BoundField DataField="AT_ID" HeaderText="编号" />
<asp:TemplateField><ItemTemplate><a href="AdPlaceTypeList.aspx?AT_PID=<%# Eval("AT_ID") %>">子类别</a></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><a href="AdPlaceType.aspx?AT_ID=<%# Eval("AT_ID") %>&amp;Type=1">修改</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" /><br />
<input type="checkbox" id="chkAll" runat="server" />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" />
<asp:Button ID="lnkAdd" runat="server" Text="添加根类别" OnClick="lnkAdd_Click" />
<asp:Button ID="lnkA" runat="server" Text="添加子类别" Visible="false" OnClick="lnkA_Click" />
<uc1:page ID="page1" runat="server" />
</form>
</body>
</html>
