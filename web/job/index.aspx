<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.job.index" %>
<%@ Register Src="~/searchkey.ascx" TagName="searchkey" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>人才</h1>
<p><a href="sort.<%=Suffix%>">职位分类</a> <a href="list.<%=Suffix%>">最新职位</a></p>
<uc1:searchkey runat="server" flag="job" action="~/job/list.aspx" />
</asp:Content>
