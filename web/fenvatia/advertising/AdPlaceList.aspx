<%@ Page Language="C#" Inherits="advertising_AdPlaceList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>广告位</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="AP_ID" OnRowDataBound="gvlist_RowDataBound" OnRowCommand="gvlist_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="AP_Name" HeaderText="广告位名称" />
<asp:BoundField DataField="AT_Name" HeaderText="类别" />
<asp:TemplateField><ItemTemplate><a href="advertisingadd.aspx?id=<%# Eval("AP_ID") %>">修改</a></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AP_Alt" HeaderText="说明" />
<asp:TemplateField HeaderText="状态"><ItemTemplate><asp:LinkButton ID="lbisuse" runat="server" Text='<%# Eval("AP_IsUse") %>' CommandName="ChangeIsUse" CommandArgument='<%# Container.DataItemIndex %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" /><br />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" />
<asp:Button ID="lnkAdd" runat="server" Text="添加" OnClick="lnkAdd_Click" />
<uc1:page ID="Page1" runat="server" />
</form>
</body>
</html>
