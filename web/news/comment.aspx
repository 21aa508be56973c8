<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.news.comment" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="discuss.ascx" TagName="discuss" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><a href="content.<%=Suffix%>?ns_id=<%:NewsID%>"><%=nsname%></a> 的评论（<%=Count%>）</h1>
<dl>
<% foreach (DataRow r in nsdislist.Rows) { %>
<dd><%=r["U_ID"].ToString() == "0" ? HttpUtility.HtmlEncode(r["U_Name"].ToString()) + "(游客)" : "<a href=\"../shop/index." + Suffix + "?u_name=" + HttpUtility.UrlEncode(r["U_Name"].ToString()) + "\">" + r["U_Name"] + "</a>"%> 于 <%=r["ND_AddTime"]%></dd><dt><%:r["ND_Content"]%></dt>
<% } %>
</dl>
<p><%=pagelist%></p>
<% df.ns_id = NewsID; df.name = NDUserName; %><uc1:discuss ID="df" runat="server" />
</asp:Content>
