<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.exhibition.info" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/messageform.ascx" TagName="messageform" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1><%=si.SHI_Title%></h1>
<p>浏览：<span id="clicknum"></span></p>
<p>展会时间：<%=si.SHI_Begintime.ToShortDateString()%> ～ <%=si.SHI_Endtime.ToShortDateString()%> 地点：<%=si.SHI_Place%> <%=si.SHI_Stadiums%></p>
<p>主办：<%=si.SHI_Sponsor%> 承办：<%=si.SHI_Undertake%> 协办：<%=si.SHI_Coorganizor%> 支持：<%=si.SHI_Sustain%></p>
<p>周期：<%=si.SHI_ShowSycle%> 网址：<%=si.SHI_ShowURL%> 展位价格：<%=si.SHI_Unitprice%> 总面积：<%=si.SHI_TotalArea%></p>
<% foreach (DataRow r in dtimg.Rows) { %><img src="<%=r["S_URL"]%><%=r["At_Path"]%>" alt="" /> <% } %>
<div><%=si.SHI_Content%></div>
<table><%=strfiled%></table>
<h2>联系方式</h2>
<div id="linkinfo"></div>
<p><a href="../SetFavorite.<%=Suffix%>?type=i_ShowInfo&Table_ID=<%=infoid%>&U_ID=<%=uids%>" onclick="return favorite(this)">收藏</a></p>
<script type="text/javascript">
function favorite(l) {
  var x = new XMLHttpRequest();
  x.onload = function () { alert({ ok: "已收藏", exis: "已经收藏过了", nologin: "请先登录", nomessage: "不能收藏自己的信息", err: "未能收藏" }[x.responseText] || x.responseText); };
  x.open("GET", l.href); x.send(); return false;
}
</script>
<% mf.type = "5"; mf.ids = infoid; mf.uid = uids; mf.title = titleinfo; mf.num = "Show_ID"; mf.dtm = dtm; mf.linkmodule = linkmodule; %><uc1:messageform ID="mf" runat="server" />
</asp:Content>
