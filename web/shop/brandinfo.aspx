<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.brandinfo" %>
<%@ Register Src="~/shop/clicknum.ascx" TagName="clicknum" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (eu != null && eu.U_ID > 0) { %>
<h1><%=eui == null ? "" : eui.UI_Name%></h1>
<p><a href="<%=WebURL%>shop/index.<%=Suffix%>?u_name=<%=Server.UrlEncode(eu.U_Name)%>">商铺首页</a> 会员：<%=eu.U_Name%> <%=eu.UG_Name%><%=gradeimgurl == "" ? "" : "<img src=\"" + gradeimgurl + "\" alt=\"\" />"%> 第<%=year%>年<%=isshop == "0" ? " 未开通商铺" : ""%></p>
<h2><%=B_Type%></h2>
<p>类别：<%=PT_Name%></p>
<p><%=At_ID == "" ? "" : "<img src=\"" + WebURL + At_ID + "\" alt=\"\" />"%><%=At_IDs == "" ? "" : "<img src=\"" + WebURL + At_IDs + "\" alt=\"\" />"%></p>
<div><%=B_Remark%></div>
<% cn.key = "Brand_ID=" + B_ID; %><uc1:clicknum ID="cn" runat="server" />
<% } else { %>
<p>没有这个品牌。</p>
<% } %>
</asp:Content>
