<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.job.sort" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>职位分类</h1>
<uc1:searchkey runat="server" flag="job" action="~/job/list.aspx" />
<% foreach (DataRow r in ptylist.Rows) { GetDataView(r["P_ID"].ToString()); %>
<h3><a href="list.<%=Suffix%>?p_id=<%=r["P_ID"]%>"><%=r["P_Name"]%></a></h3>
<p><% foreach (DataRowView c in ptslist) { %><a href="list.<%=Suffix%>?p_id=<%=c["P_ID"]%>"><%=c["P_Name"]%></a> <% } %></p>
<% } %>
</asp:Content>
