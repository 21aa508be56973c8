<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.investment.sort" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>招商分类</h1>
<uc1:searchkey runat="server" flag="investment" buy="true" />
<% foreach (DataRow r in ptylist.Rows) { GetDataView(r["IT_ID"].ToString()); %>
<h3><a href="../search/seller_search.<%=Suffix%>?flag=investment&pt_id=<%=r["IT_ID"]%>"><%=r["IT_Name"]%></a></h3>
<p><% foreach (DataRowView c in ptslist) { %><a href="../search/seller_search.<%=Suffix%>?flag=investment&pt_id=<%=c["IT_ID"]%>"><%=c["IT_Name"]%></a> <% } %></p>
<% } %>
</asp:Content>
