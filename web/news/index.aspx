<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.news.index" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>资讯</h1>
<ul><% foreach (DataRow r in draleviaFactory.NewsTitlesFactory.GetDataTable(" where NT_PID=0", " order by NT_ID").Rows) { %><li><a href="channel.<%=Suffix%>?nt_id=<%=r["NT_ID"]%>"><%=r["NT_Name"]%></a></li><% } %></ul>
<uc1:searchkey runat="server" flag="news" />
</asp:Content>
