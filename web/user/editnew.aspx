<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.editnew" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>标题：<input name="title" value="<%=title%>" /></p>
<p>内容：<textarea name="dralevia" cols="60" rows="10"><%=content%></textarea></p>
<p><input type="submit" value="修改" /></p>
</form>
</asp:Content>
