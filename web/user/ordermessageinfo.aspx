<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.ordermessageinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><%=pagetitle%></h1>
<form method="post" action="ordermessageinfo.<%=Suffix%>?of_id=<%=Request.QueryString["of_id"]%>">
<p>标题 <input name="messtitle" value="<%=Title%>" /></p>
<p>内容<br /><textarea name="admincontent" rows="6" cols="60"></textarea></p>
<p><input type="submit" value="留言" /></p>
</form>
</asp:Content>
