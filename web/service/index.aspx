<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.service.sort" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>服务</h1>
<p><a href="sort.<%=Suffix%>">分类</a></p>
<uc1:searchkey runat="server" flag="service" buy="true" />
</asp:Content>
