<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.newsinfo" %>
<%@ Register Src="~/shop/clicknum.ascx" TagName="clicknum" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (eu != null && eu.U_ID > 0) { %>
<h1><%=eui == null ? "" : eui.UI_Name%></h1>
<p><a href="index.<%=Suffix%>?u_name=<%=Server.UrlEncode(eu.U_Name)%>">商铺首页</a> 会员：<%=eu.U_Name%> <%=eu.UG_Name%><%=gradeimgurl == "" ? "" : "<img src=\"" + gradeimgurl + "\" alt=\"\" />"%> 第<%=year%>年<%=isshop == "0" ? " 未开通商铺" : ""%></p>
<h2><%=en.N_title%></h2>
<p><%=en.N_AddTime%></p>
<div><%=en.N_content%></div>
<% cn.key = "Shop_ID=" + eu.U_ID; %><uc1:clicknum ID="cn" runat="server" />
<% } else { %>
<p>没有这条动态。</p>
<% } %>
</asp:Content>
