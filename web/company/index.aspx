<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.company.index" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>企业</h1>
<p><a href="../search/seller_search.<%=Suffix%>?flag=company">企业库</a></p>
<uc1:searchkey runat="server" flag="company" />
</asp:Content>
