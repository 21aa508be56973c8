<%@ Control Language="C#" %>
<script runat="server">public string flag = "", action = "~/search/seller_search.aspx"; public bool buy;</script>
<form method="get" action="<%=ResolveUrl(action)%>"><input type="hidden" name="flag" value="<%=flag%>" /><input name="keyword" /> <input type="submit" value="搜索" /><% if (buy) { %> <input type="submit" value="求购" formaction="<%=ResolveUrl("~/search/buyer_search.aspx")%>" /><% } %></form>
<ul id="searchkey"></ul>
<script type="text/javascript">
function GetSearchKey(m) { var x = new XMLHttpRequest(); x.onload = function () { document.getElementById("searchkey").innerHTML = x.responseText; }; x.open("GET", "<%=ResolveUrl("~/GetSearchKey.aspx")%>?module=" + m); x.send(); }
</script>
