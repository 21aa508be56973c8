<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.exhibition.sort" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>展会分类</h1>
<uc1:searchkey runat="server" flag="exhibition" />
<% foreach (DataRow r in ptylist.Rows) { GetDataView(r["SHT_ID"].ToString()); %>
<h3><a href="../search/seller_search.<%=Suffix%>?flag=exhibition&pt_id=<%=r["SHT_ID"]%>"><%=r["SHT_Name"]%></a></h3>
<p><% foreach (DataRowView c in ptslist) { %><a href="../search/seller_search.<%=Suffix%>?flag=exhibition&pt_id=<%=c["SHT_ID"]%>"><%=c["SHT_Name"]%></a> <% } %></p>
<% } %>
</asp:Content>
