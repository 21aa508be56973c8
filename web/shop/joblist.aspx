<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.joblist" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/shop/clicknum.ascx" TagName="clicknum" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (eu != null && eu.U_ID > 0) { %>
<h1><%=eui == null ? "" : eui.UI_Name%></h1>
<p><a href="index.<%=Suffix%>?u_name=<%=Server.UrlEncode(eu.U_Name)%>">商铺首页</a> 会员：<%=eu.U_Name%> <%=eu.UG_Name%><%=gradeimgurl == "" ? "" : "<img src=\"" + gradeimgurl + "\" alt=\"\" />"%> 第<%=year%>年<%=isshop == "0" ? " 未开通商铺" : ""%></p>
<h2>招聘</h2>
<ul><% foreach (DataRow r in dtjob.Rows) { %><li><a href="job.<%=Suffix%>?ei_id=<%=r["EI_ID"]%>"><%=r["EI_Job"]%></a> <%=r["P_Name"]%> <%=r["Province_Name"]%><%=r["C_Name"]%> <%=r["EI_Number"]%>人 <%=r["EI_AddDate"]%></li><% } %></ul>
<p><%=pagelist%></p>
<% cn.key = "Shop_ID=" + eu.U_ID; %><uc1:clicknum ID="cn" runat="server" />
<% } else { %>
<p>没有这个会员。</p>
<% } %>
</asp:Content>
