<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.index" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><%=webname%></h1>
<p><a href="register.<%=Suffix%>">注册</a> <a href="login.<%=Suffix%>">登录</a> <a href="getloginout.<%=Suffix%>">退出</a></p>
<form method="get" action="search/seller_search.<%=Suffix%>">
<select name="flag"><option value="offer">供求</option><option value="machining">加工</option><option value="investment">招商</option><option value="service">服务</option><option value="exhibition">展会</option><option value="brand">品牌</option><option value="company">企业</option><option value="news">资讯</option></select>
<input name="keyword" /> <input type="submit" value="搜索" />
</form>
<ul id="searchkey"></ul>
<script type="text/javascript">
function GetSearchKey(m) { var x = new XMLHttpRequest(); x.onload = function () { document.getElementById("searchkey").innerHTML = x.responseText; }; x.open("GET", "GetSearchKey.<%=Suffix%>?module=" + m); x.send(); }
</script>
</asp:Content>
