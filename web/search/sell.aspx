<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.search.sell" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/messageform.ascx" TagName="messageform" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% string title = "", text = "", type = "", table = "", num = "", mtype = "";
switch (moduleflag) {
case "offer": title = es.SD_Title; text = es.SD_Description; type = es.PT_Name; table = "i_Supply"; num = "Supply_ID"; mtype = "1"; break;
case "machining": title = ed.SD_Title; text = ed.SD_Description; type = ed.MT_Name; table = "i_Demand"; num = "Buy_ID"; mtype = "2"; break;
case "investment": title = ibi.IBI_Title; text = ibi.IBI_Content; type = ibi.IT_Name; table = "i_InviteBusinessmanInfo"; num = "Buiness_ID"; mtype = "3"; break;
case "service": title = esi.S_Title; text = esi.S_Content; type = esi.ST_Name; table = "i_ServiceInfo"; num = "Surrogate_ID"; mtype = "4"; break;
} %>
<h1><%=title%></h1>
<p>分类：<%=type%> 浏览：<span id="clicknum"></span></p>
<% if (moduleflag == "offer") { %><p>价格：<%=es.SD_Price%>/<%=es.SD_Unit%> 有效期至：<%=es.SD_EndDate%> <a href="<%=WebURL%>search/orderadd.<%=Suffix%>?flag=offer&infoid=<%=infoid%>">订购</a></p><% } %>
<% foreach (DataRow r in dtimg.Rows) { %><img src="<%=r["S_URL"]%><%=r["At_Path"]%>" alt="" /> <% } %>
<div><%=text%></div>
<table><%=strfiled%></table>
<h2>联系方式</h2>
<div id="linkinfo"></div>
<p><a href="<%=WebURL%>SetFavorite.<%=Suffix%>?type=<%=table%>&Table_ID=<%=infoid%>&U_ID=<%=uids%>" onclick="return favorite(this)">收藏</a></p>
<script type="text/javascript">
function favorite(l) {
  var x = new XMLHttpRequest();
  x.onload = function () { alert({ ok: "已收藏", exis: "已经收藏过了", nologin: "请先登录", nomessage: "不能收藏自己的信息", err: "未能收藏" }[x.responseText] || x.responseText); };
  x.open("GET", l.href); x.send(); return false;
}
</script>
<% mf.type = mtype; mf.ids = infoid; mf.uid = uids; mf.title = titleinfo; mf.num = num; mf.dtm = dtm; mf.linkmodule = linkmodule; %><uc1:messageform ID="mf" runat="server" />
</asp:Content>
