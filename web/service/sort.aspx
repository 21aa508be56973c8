<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.service.sort" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>服务分类</h1>
<uc1:searchkey runat="server" flag="service" buy="true" />
<% foreach (DataRow r in ptylist.Rows) { GetDataView(r["ST_ID"].ToString()); %>
<h3><a href="../search/seller_search.<%=Suffix%>?flag=service&pt_id=<%=r["ST_ID"]%>"><%=r["ST_Name"]%></a></h3>
<p><% foreach (DataRowView c in ptslist) { %><a href="../search/seller_search.<%=Suffix%>?flag=service&pt_id=<%=c["ST_ID"]%>"><%=c["ST_Name"]%></a> <% } %></p>
<% } %>
</asp:Content>
