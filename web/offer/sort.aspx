<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.offer.sort" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>供求分类</h1>
<uc1:searchkey runat="server" flag="offer" buy="true" />
<% foreach (DataRow r in ptylist.Rows) { GetDataView(r["PT_ID"].ToString()); %>
<h3><a href="../search/seller_search.<%=Suffix%>?flag=offer&pt_id=<%=r["PT_ID"]%>"><%=r["PT_Name"]%></a></h3>
<p><% foreach (DataRowView c in ptslist) { %><a href="../search/seller_search.<%=Suffix%>?flag=offer&pt_id=<%=c["PT_ID"]%>"><%=c["PT_Name"]%></a> <% } %></p>
<% } %>
</asp:Content>
