<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.machining.index" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>加工</h1>
<p><a href="sort.<%=Suffix%>">分类</a></p>
<uc1:searchkey runat="server" flag="machining" buy="true" />
</asp:Content>
