<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.brandadd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>品牌名称：<input name="txtname" /></p>
<p>分类编号：<input name="supplyid" /></p>
<p>说明：<textarea name="txtsm" cols="60" rows="8"></textarea></p>
<p>主图编号：<input name="AT_ID" /> 其他图片编号：<input name="A_ID" /></p>
<p><input type="submit" value="发布" /></p>
</form>
</asp:Content>
