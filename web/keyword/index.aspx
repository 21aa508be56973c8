<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.keyword.index" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><%=pagetitle%></h1>
<form method="post" action="list.<%=Suffix%>"><p>关键字 <input name="keyword" /> <input type="submit" value="查询" /></p></form>
</asp:Content>
