<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.keyword.list" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><%=pagetitle%></h1>
<form method="post" action="list.<%=Suffix%>"><p>关键字 <input name="keyword" value="<%:keyword%>" /> <input type="submit" value="查询" /></p></form>
<table>
<tr><th>关键字</th><th>搜索次数</th><th>起价(<%=moneytype%>)</th><th>成交价</th><th></th></tr>
<% foreach (DataRow r in DT.Rows) { %>
<tr><td><%=r["KI_Name"]%></td><td><%=r["KI_SearchNum"]%></td><td><%=r["KT_BasePrice"]%></td><td><%=Convert.ToBoolean(r["KT_EndSign"]) ? r["KT_EndPrice"] : "竞价中"%></td><td><a href="info.<%=Suffix%>?ktid=<%=r["KT_ID"]%>">查看竞价</a></td></tr>
<% } %>
</table>
<p id="pager"><%=NoDataInfo%> <%=pagelist%></p>
<script type="text/javascript">
// the list is read on a post only (keyword/List.cs), so the page links post to their address
document.querySelectorAll("#pager a").forEach(function (a) { a.onclick = function () { var f = document.createElement("form"); f.method = "post"; f.action = a.href; document.body.appendChild(f); f.submit(); return false; }; });
</script>
</asp:Content>
