<%@ Page Language="C#" Inherits="advertising_AdList" AutoEventWireup="false" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>广告条</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="AD_ID" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="AD_Name" HeaderText="广告名称" />
<asp:BoundField DataField="AP_Name" HeaderText="广告位" />
<asp:BoundField DataField="AD_LinkURL" HeaderText="链接" />
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# GetPic(Eval("AD_Type").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AD_Alt" HeaderText="说明" />
<asp:BoundField DataField="AD_NoteText" HeaderText="文字" />
<asp:BoundField DataField="AD_PicURL" HeaderText="图片" />
<asp:TemplateField><ItemTemplate><a href="AdAdd.aspx?id=<%# Eval("AD_ID") %>">修改</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" /><br />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" />
<asp:Button ID="lnkAdd" runat="server" Text="添加" OnClick="lnkAdd_Click" />
<uc1:page ID="page1" runat="server" />
</form>
</body>
</html>
