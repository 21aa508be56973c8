<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.brand.index" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>品牌</h1>
<p><a href="sort.<%=Suffix%>">分类</a></p>
<uc1:searchkey runat="server" flag="brand" />
</asp:Content>
