<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.job.list" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>职位列表</h1>
<form method="get" action="list.<%=Suffix%>"><p>职位 <input name="keyword" value="<%:searchkey%>" /> 公司 <input name="ckeyword" />
发布时间 <select name="date"><option value="">全部</option><option value="1">今天</option><option value="3">3天内</option><option value="7">7天内</option><option value="15">15天内</option><option value="30">30天内</option></select>
<input type="submit" value="搜索" /></p></form>
<table id="list">
<% if (strPageSeachWhere != "") foreach (DataRow r in draleviaCommon.Function.GetPages(BPageSize, BPageIndex, strPageSeachWhere, " order by EI_ID desc", "uv_engage_city_post", "*", "EI_ID").Rows) { %>
<tr><td><a href="../shop/job.<%=Suffix%>?ei_id=<%=r["EI_ID"]%>"><%=r["EI_Job"]%></a></td><td><%=r["P_Name"]%></td><td><%=r["UI_Name"]%></td><td><%=r["Province_Name"]%> <%=r["C_Name"]%></td><td><%=r["EI_AddDate"]%></td></tr>
<% } %>
</table>
<% listpage(BPageIndex, BPageURL); %><p>共<%=Count%>条 <%=pagelist%></p>
<script type="text/javascript">
function initjobshowstyle(s) { document.getElementById("list").className = s; }
</script>
</asp:Content>
