<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.news.content" %>
<%@ Register Src="discuss.ascx" TagName="discuss" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<p><%=ntname%></p>
<h1><%=title%></h1>
<p><%=adddate%> 作者：<%=author%> 来源：<%=origin%></p>
<div><%=infocontent%></div>
<p><%=pageurl%></p>
<p>关键字：<%=tag%></p>
<h2>评论</h2>
<dl id="discuss"></dl>
<p><a href="comment.<%=Suffix%>?ns_id=<%:NewsID%>">查看全部评论</a></p>
<% df.ns_id = NewsID; df.name = NDUserName; %><uc1:discuss ID="df" runat="server" />
<script type="text/javascript">
var c = new XMLHttpRequest(); c.onload = function () { if (c.responseText.indexOf("err") == 0) location = "Redirect.<%=Suffix%>?type=0&nsid=<%:NewsID%>&old=" + encodeURIComponent(document.referrer) + "&new=" + encodeURIComponent(location.href); };
c.open("GET", "GetChargeNews.<%=Suffix%>?type=0&nsid=<%:NewsID%>"); c.send();
function GetDiscuss() { var x = new XMLHttpRequest(); x.onload = function () { document.getElementById("discuss").innerHTML = x.responseText; }; x.open("GET", "GetNewsDiscuss.<%=Suffix%>?type=0&ns_id=<%:NewsID%>"); x.send(); }
</script>
</asp:Content>
