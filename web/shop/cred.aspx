<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.cred" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/shop/clicknum.ascx" TagName="clicknum" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (eu != null && eu.U_Name != null) { %>
<h1><%=eui != null ? eui.UI_Name : ""%> 诚信档案</h1>
<p>会员：<%=eu.U_Name%> 等级：<%=eu.UG_Name%> <% if (gradeimgurl != "") { %><img src="<%=gradeimgurl%>" alt="" /><% } %></p>
<p>入驻年限：<%=year%> 诚信值：<%=eu.U_Cred%> 资料完整度：<%=formation%>%</p>
<% cn.key = "Shop_ID=" + eu.U_ID; %><uc1:clicknum ID="cn" runat="server" />
<% DataTable[] ts = { dts, dtj, dtc, dtq }; string[] ns = { "实名认证", "机构认证", "许可认证", "其它认证" };
   for (int k = 0; k < 4; k++) { %>
<h2><%=ns[k]%></h2>
<ul><% if (ts[k] != null) foreach (DataRow r in ts[k].Rows) { %><li><%=r["CE_Name"]%> <%=r["CE_Organ"]%></li><% } %></ul>
<% } } else { %>
<p>没有这个会员。</p>
<% } %>
</asp:Content>
