<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.machining.sort" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>加工分类</h1>
<uc1:searchkey runat="server" flag="machining" buy="true" />
<% foreach (DataRow r in ptylist.Rows) { GetDataView(r["MT_ID"].ToString()); %>
<h3><a href="../search/seller_search.<%=Suffix%>?flag=machining&pt_id=<%=r["MT_ID"]%>"><%=r["MT_Name"]%></a></h3>
<p><% foreach (DataRowView c in ptslist) { %><a href="../search/seller_search.<%=Suffix%>?flag=machining&pt_id=<%=c["MT_ID"]%>"><%=c["MT_Name"]%></a> <% } %></p>
<% } %>
</asp:Content>
