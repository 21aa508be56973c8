<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.postadministratormessage" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>给管理员留言</h1>
<form method="post" action="postadministratormessage.<%=Suffix%>">
<p>标题：<input name="messtitle" /></p>
<p>内容：<textarea name="admincontent"></textarea></p>
<p><input type="submit" value="留言" /></p>
</form>
</asp:Content>
