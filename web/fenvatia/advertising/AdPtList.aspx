<%@ Page Language="C#" Inherits="fenvatia_advertising_AdPtList" %>
<%@ Register Src="~/fenvatia/UserControl/page.ascx" TagName="page" TagPrefix="uc1" %>
<html>
<head><title>广告管理</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<h3 id="caption" runat="server">类别列表</h3>
<asp:GridView ID="gvlist" runat="server" AutoGenerateColumns="false" DataKeyNames="AT_ID" OnRowDataBound="gvlist_RowDataBound">
<Columns>
<asp:BoundField DataField="AT_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="序号" />
<asp:TemplateField HeaderText="类别名称"><ItemTemplate><a href="AdPtList.aspx?AT_PID=<%# Eval("AT_ID") %>"><%# Eval("AT_Name") %></a></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AT_PID" HeaderText="上级类别" />
<asp:BoundField DataField="AT_Alt" HeaderText="说明" />
<asp:TemplateField><ItemTemplate><a href="AdPlaceType.aspx?AT_ID=<%# Eval("AT_ID") %>&amp;Type=1">修改</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Label ID="lblMessage" runat="server" /><br />
<asp:Button ID="lnkA" runat="server" Text="添加子类别" OnClick="lnkA_Click" />
<h3 id="Placecaption" runat="server">广告位列表</h3>
<asp:GridView ID="gvlist2" runat="server" AutoGenerateColumns="false" DataKeyNames="AP_ID" OnRowDataBound="gvlist2_RowDataBound">
<Columns>
<asp:BoundField DataField="AP_ID" HeaderText="编号" />
<asp:TemplateField HeaderText="序号" />
<asp:TemplateField HeaderText="广告位名称"><ItemTemplate><a href="AdPtList.aspx?AT_PID=<%# Eval("AT_ID") %>&amp;AP_ID=<%# Eval("AP_ID") %>"><%# Eval("AP_Name") %></a></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AT_Name" HeaderText="类别" />
<asp:BoundField DataField="AP_Alt" HeaderText="说明" />
<asp:TemplateField><ItemTemplate><a href="advertisingadd.aspx?id=<%# Eval("AP_ID") %>">修改</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Label ID="Label1" runat="server" /><br />
<h3 id="caption3" runat="server">广告条列表</h3>
<asp:GridView ID="gvlist3" runat="server" AutoGenerateColumns="false" DataKeyNames="AD_ID" OnRowDataBound="gvlist3_RowDataBound" OnRowCommand="gvlist3_RowCommand">
<Columns>
<asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkExport" runat="server" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="序号" />
<asp:BoundField DataField="AD_Name" HeaderText="广告名称" />
<asp:BoundField DataField="AP_Name" HeaderText="广告位" />
<asp:TemplateField HeaderText="类型"><ItemTemplate><%# GetPic(Eval("AD_Type").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:BoundField DataField="AD_LinkURL" HeaderText="链接" />
<asp:BoundField DataField="AD_PicURL" HeaderText="图片" />
<asp:BoundField DataField="AD_NoteText" HeaderText="文字" />
<asp:TemplateField HeaderText="状态"><ItemTemplate><asp:LinkButton ID="lbisuse" runat="server" Text='<%# Eval("AD_IsUse") %>' CommandName="ChangeIsuse" CommandArgument='<%# Container.DataItemIndex %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><a href="AdAdd.aspx?id=<%# Eval("AD_ID") %>">修改</a></ItemTemplate></asp:TemplateField>
</Columns>
</asp:GridView>
<asp:Label ID="Label2" runat="server" /><br />
<asp:Button ID="lnkDel" runat="server" Text="删除" OnClick="lnkDel_Click" />
<asp:Button ID="lnkisuse" runat="server" Text="启用" OnClick="lnkisuse_Click" />
<asp:Button ID="lnknotisuse" runat="server" Text="不启用" OnClick="lnknotisuse_Click" />
<asp:Button ID="lnkAdd" runat="server" Text="添加广告" OnClick="lnkAdd_Click" />
<uc1:page ID="page1" runat="server" />
</form>
</body>
</html>
