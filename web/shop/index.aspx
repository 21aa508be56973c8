<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.index" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (eu != null && eu.U_ID > 0) { %>
<h1><%=eui == null ? "" : eui.UI_Name%></h1>
<p><a href="index.<%=Suffix%>?u_name=<%=Server.UrlEncode(eu.U_Name)%>">商铺首页</a> 会员：<%=eu.U_Name%> <%=eu.UG_Name%><%=gradeimgurl == "" ? "" : "<img src=\"" + gradeimgurl + "\" alt=\"\" />"%> 第<%=year%>年<%=isshop == "0" ? " 未开通商铺" : ""%></p>
<% string u = "?u_name=" + Server.UrlEncode(eu.U_Name); %>
<p><a href="introduction.<%=Suffix%><%=u%>">公司介绍</a> <a href="product.<%=Suffix%><%=u%>">产品</a> <a href="offer.<%=Suffix%><%=u%>">报价单</a> <a href="machining.<%=Suffix%><%=u%>">加工</a> <a href="investment.<%=Suffix%><%=u%>">招商代理</a> <a href="service.<%=Suffix%><%=u%>">服务</a> <a href="exhibition.<%=Suffix%><%=u%>">展会</a> <a href="brandlist.<%=Suffix%><%=u%>">品牌</a> <a href="joblist.<%=Suffix%><%=u%>">招聘</a> <a href="newslist.<%=Suffix%><%=u%>">公司动态</a> <a href="cred.<%=Suffix%><%=u%>">诚信档案</a></p>
<div><%=usynopsis%></div>
<h2>最新产品</h2>
<ul><% foreach (DataRow r in dtnewproduct.Rows) { %><li><a href="<%=WebURL%><%=r["SD_HTMLPage"].ToString() != "" ? r["SD_HTMLPage"] : "search/sell." + Suffix + "?flag=offer&infoid=" + r["SD_ID"]%>"><img src="<%=r["S_URL"]%><%=r["AT_Path"]%>" alt="" /><%=r["SD_Title"]%></a></li><% } %></ul>
<h2>最新供应</h2>
<ul><% foreach (DataRow r in dtsupply.Rows) { %><li><img src="<%=r["S_URL"]%><%=r["AT_Path"]%>" alt="" /><%=System.Text.RegularExpressions.Regex.Match("&" + sItems, "&" + r["SD_Flag"] + @"\$([^$]*)").Groups[1]%> <a href="<%=WebURL%><%=r["SD_HTMLPage"].ToString() != "" ? r["SD_HTMLPage"] : "search/sell." + Suffix + "?flag=offer&infoid=" + r["SD_ID"]%>"><%=r["SD_Title"]%></a> <%=r["SD_PublishDate"]%> <%=r["SD_Description"]%></li><% } %></ul>
<% } else { %>
<p>没有这个会员。</p>
<% } %>
</asp:Content>
