<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.search.buyer_search" %>
<%@ Register Src="list.ascx" TagName="list" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><%:searchkey%> 共<%=Count%>条</h1>
<% list1.flag = moduleflag; list1.dt = dt; list1.count = Count; %><uc1:list ID="list1" runat="server" />
</asp:Content>
