<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.keyword.info" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>关键字“<%=keyword%>”的竞价</h1>
<p>竞价期数：<%=FormatYearMonth%> 结束时间：<%=FormatEndTime%></p>
<p>起价：<%=BasePrice%> <%=moneytype%> 最低加价：<%=AddMin%> 最高加价：<%=AddMax%> 当前最高价：<%=TopPrice%></p>
<% if (affichvalue) { %><p>下期竞价：<%=TimeDate%> <%=TimesTime%></p><% } %>
<h2>竞价情况 <%=NowPrice%></h2>
<ol><% foreach (DataRow r in TOPDT.Rows) { %><li><%=r["U_Name"]%> <%=r["UT_Money"]%></li><% } %></ol>
<h2>竞价记录</h2>
<p><%=captitle%></p>
<table>
<% foreach (DataRow r in DT.Rows) { %><tr><td><%=r["U_Name"]%></td><td><%=r["UT_Money"]%></td><td><%=r["UT_Time"]%></td></tr><% } %>
</table>
<p><%=pagelist%></p>
<h2>历史均价（<%=CountDate%>）：<%=AveragePrice%></h2>
<table>
<% foreach (DataRow r in dt.Rows) { %><tr><td><%=GetMonth(r["KT_EndTime"].ToString())%>月</td><td><%=r["UT_Money1"]%></td></tr><% } %>
</table>
</asp:Content>
