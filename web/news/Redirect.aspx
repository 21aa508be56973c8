<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.news.Redirect" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<%=cueinfo%>
</asp:Content>
