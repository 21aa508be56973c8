<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.dis_post_step" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>发布信息：第一步</h2>
<form method="get" action="dis_post_step_2.<%=Suffix%>">
<input type="hidden" name="mid" value="<%=mid%>" />
<p>信息类型：<select name="flag"><% if (sItems != "") foreach (string s in sItems.Split('&')) { %><option value="<%=s.Split('$')[0]%>"><%=s.Split('$')[1]%></option><% } %></select></p>
<p>分类：<span id="typename"></span><input type="hidden" name="productype" /></p>
<ul id="types"></ul>
<script type="text/javascript">
// GetType.aspx answers the module's categories: the choices (select...info) $ the tree (select... opens a category)
var mid = document.getElementsByName("mid")[0].value;
var types = ({ 1: "productlist&PT_ID=", 2: "processlist&MT_ID=", 3: "suogateselist&IT_ID=", 4: "serverlist&ST_ID=", 5: "cooperatelist&CT_ID=" })[mid] || "";
function gettype(id) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?m_id=" + encodeURIComponent(mid) + "&type=" + types.split("&")[0] + (id ? "&" + types.split("&")[1] + id : "")); x.onload = function () { var a = x.responseText.split("$"); document.getElementById("types").innerHTML = (a.length > 1 ? a[a.length - 2] : "") + a[a.length - 1]; }; x.send(); }
function selecttypeinfo(id, name) { document.getElementsByName("productype")[0].value = id; document.getElementById("typename").innerHTML = name; }
function selecttypelist(id) { gettype(id); }
var selectprocesstypeinfo = selecttypeinfo, selectsuogateypeinfo = selecttypeinfo, selectserverypeinfo = selecttypeinfo, selectcooperatetypeinfo = selecttypeinfo;
var selectprocesstype = selecttypelist, selectsuogateype = selecttypelist, selectserverype = selecttypelist, selectcooperatetype = selecttypelist;
gettype(0);
</script>
<p>信息标题：<input name="productname" /></p>
<p><input type="submit" value="下一步" /></p>
</form>
</asp:Content>
