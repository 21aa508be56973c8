<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.news.channel" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><%=ntname%></h1>
<ul>
<% if (strPageSeachWhere != "") foreach (DataRow r in draleviaCommon.Function.GetPages(BPageSize, BPageIndex, strPageSeachWhere, " order by NS_ID desc", "uv_n_NewsInfo", "*", "NS_ID").Rows) { %>
<li><a href="<%=WebURL%>news/content.<%=Suffix%>?ns_id=<%=r["NS_ID"]%>"><%=r["NS_NewsName"]%></a> <%=r["NS_AddTime"]%></li>
<% } %>
</ul>
<% if (Request.QueryString["url"] != null) { string previous = Request.QueryString["previous"] + "", next = Request.QueryString["next"] + ""; %><p><a href="<%=WebURL%><%:previous.TrimStart('/')%>">上一页</a> <% if (next != "") { %><a href="<%=WebURL%><%:next.TrimStart('/')%>">下一页</a><% } %></p>
<% } else { if (pagelist != "") { Count = draleviaCommon.Function.GetRows("uv_n_NewsInfo", "NS_ID", strPageSeachWhere); listpage(BPageIndex, BPageURL); } %><p><%=pagelist%></p><% } %>
</asp:Content>
