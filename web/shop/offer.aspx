<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.offer" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/shop/clicknum.ascx" TagName="clicknum" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (eu != null && eu.U_ID > 0) { %>
<h1><%=eui == null ? "" : eui.UI_Name%></h1>
<p><a href="index.<%=Suffix%>?u_name=<%=Server.UrlEncode(eu.U_Name)%>">商铺首页</a> 会员：<%=eu.U_Name%> <%=eu.UG_Name%><%=gradeimgurl == "" ? "" : "<img src=\"" + gradeimgurl + "\" alt=\"\" />"%> 第<%=year%>年<%=isshop == "0" ? " 未开通商铺" : ""%></p>
<h2>报价单</h2>
<ul><% foreach (DataRow r in dt.Rows) { %><li><%=r["At_Path"].ToString() == "" ? "" : "<img src=\"" + r["S_URL"] + r["At_Path"] + "\" alt=\"\" />"%><%=System.Text.RegularExpressions.Regex.Match("&" + sItems, "&" + r["SD_Flag"] + @"\$([^$]*)").Groups[1]%> <a href="<%=WebURL%><%=r["SD_HTMLPage"].ToString() != "" ? r["SD_HTMLPage"] : "search/sell." + Suffix + "?flag=offer&infoid=" + r["SD_ID"]%>"><%=r["SD_Title"]%></a> <%=r["SD_PublishDate"]%> <%=r["SD_Description"]%></li><% } %></ul>
<p><%=pagelist%></p>
<% cn.key = "Shop_ID=" + eu.U_ID; %><uc1:clicknum ID="cn" runat="server" />
<% } else { %>
<p>没有这个会员。</p>
<% } %>
</asp:Content>
