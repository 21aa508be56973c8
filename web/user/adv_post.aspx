<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.adv_post" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<script type="text/javascript">
function f(n, v) { var e = document.getElementsByName(n)[0]; if (e) e.value = v; }
function fill(c, t, n, a, s, d, days) { f(c, t); f("typename", n); f("AT_ID", a); f("AT_IDs", s); f("EndDate", d); var r = document.querySelector("input[name=rad][value='" + days + "']"); if (r) r.checked = true; }
function getsupplybuyproductname(t, n, a, s, d, days) { fill("supplyid", t, n, a, s, d, days); }
function getprocessproductname(t, n, a, s, d, days) { fill("processid", t, n, a, s, d, days); }
function getsurrogateproductname(t, n, a, s, d, days, g, area) { fill("surogateid", t, n, a, s, d, days); f("city", area); }
function getserverproductname(t, n, a, s, d, days) { fill("serverid", t, n, a, s, d, days); }
function getshowproductname(t, n, a, s, d, days) { fill("cooperateid", t, n, a, s, d, days); }
// GetType.aspx answers the module's categories: the choices (select...info) $ the tree (select... opens a category)
var types = ["", "productlist&PT_ID=", "processlist&MT_ID=", "suogateselist&IT_ID=", "serverlist&ST_ID=", "cooperatelist&CT_ID="][<%=module%>];
function gettype(id) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?m_id=<%=module%>&type=" + types.split("&")[0] + (id ? "&" + types.split("&")[1] + id : "")); x.onload = function () { var a = x.responseText.split("$"); document.getElementById("types").innerHTML = (a.length > 1 ? a[a.length - 2] : "") + a[a.length - 1]; }; x.send(); }
function selecttypeinfo(id, name) { f("<%=new string[] { "", "supplyid", "processid", "surogateid", "serverid", "cooperateid" }[module]%>", id); f("typename", name); }
function selecttypelist(id) { gettype(id); }
var selectprocesstypeinfo = selecttypeinfo, selectsuogateypeinfo = selecttypeinfo, selectserverypeinfo = selecttypeinfo, selectcooperatetypeinfo = selecttypeinfo;
var selectprocesstype = selecttypelist, selectsuogateype = selecttypelist, selectserverype = selecttypelist, selectcooperatetype = selecttypelist;
// fenvatia/UploadImage.aspx hands back "picture address,At_ID", "big,largest size in K", "err,picture types" or an error message
function upload(field, photo) {
    var w = window.open("<%=WebURL%>fenvatia/UploadImage.aspx?TabName=<%=TabName%>&photo=" + photo, "upload", "width=420,height=160");
    window.onmessage = function (e) {
        var a = String(e.data).split(","), s = document.getElementById(field + "img"), v = document.getElementsByName(field)[0].value;
        if (e.source != w) return;
        if (a[0] == "big") alert("图片不能大于" + a[1] + "K");
        else if (a[0] == "err") alert("只能上传这些类型的图片：" + a[1]);
        else if (a.length != 2) alert(e.data);
        else { f(field, photo == "two" && v ? v + "," + a[1] : a[1]); s.innerHTML = (photo == "two" ? s.innerHTML : "") + "<img src=\"" + a[0] + "\" alt=\"\" />"; }
    };
}
</script>
<% if (module > 0) { %>
<h2>修改信息：<%=title%></h2>
<form method="post">
<p>信息类型：<select name="items"><% foreach (string s in sItems.Split('&')) { %><option value="<%=s.Split('$')[0]%>"<%=s.Split('$')[0] == flag ? " selected=\"selected\"" : ""%>><%=s.Split('$')[1]%></option><% } %></select></p>
<p>标题：<input name="infotitle" value="<%=ptname%>" /></p>
<p>分类：<input name="typename" readonly="readonly" /><input type="hidden" name="<%=new string[] { "", "supplyid", "processid", "surogateid", "serverid", "cooperateid" }[module]%>" /></p>
<ul id="types"></ul>
<script type="text/javascript">gettype(0);</script>
<table><%=filedinnerhtml%></table>
<% if (module == 1) { %>
<p>价格：<input name="txtsprice" value="<%=price%>" /> 单位：<input name="txtsunit" value="<%=unit%>" /> 最小起订量：<input name="txtssmallnum" value="<%=smallnum%>" /> 供货总量：<input name="txtscountnum" value="<%=sumnum%>" /></p>
<% } else if (module == 2) { %>
<p>价格：<input name="txtcprice" value="<%=price%>" /> 单位：<input name="txtcunit" value="<%=unit%>" /> 最小数量：<input name="txtcsmallnum" value="<%=smallnum%>" /> 总量：<input name="txtccountnum" value="<%=sumnum%>" /></p>
<p>在线支付：<input type="radio" name="rbcIsPayMent" value="1"<%=ispayment == "True" ? " checked=\"checked\"" : ""%> />是 <input type="radio" name="rbcIsPayMent" value="0"<%=ispayment == "True" ? "" : " checked=\"checked\""%> />否</p>
<% } else if (module == 3) { %>
<p>品牌：<input name="txtbrand" value="<%=beginname%>" /> 网址：<input name="pageurl" value="<%=txtUR%>" /></p>
<p>产品说明：<textarea name="txtproductdescription"><%=txtproductdescription%></textarea></p>
<p>支持：<textarea name="txtsupport"><%=txtsupport%></textarea> 要求：<textarea name="txtdemand"><%=txtdemand%></textarea></p>
<p>地区：<input name="city" value="<%=provincelist%>" /></p>
<% } else if (module == 5) { %>
<p>开始日期：<input name="bgdate" value="<%=bdate%>" /> 结束日期：<input name="egdate" value="<%=edate%>" /></p>
<p>地点：<input name="showaddress" value="<%=SHI_Place%>" /> 展馆：<input name="showchang" value="<%=SHI_Stadiums%>" /> 主办：<input name="danwei" value="<%=SHI_Sponsor%>" /> 承办：<input name="undertakepost" value="<%=SHI_Undertake%>" /> 协办：<input name="xieban" value="<%=SHI_Coorganizor%>" /> 支持：<input name="showsuoppt" value="<%=SHI_Sustain%>" /></p>
<p>周期：<input name="showzhouqi" value="<%=showdate%>" /> 网址：<input name="showhomepage" value="<%=homepage%>" /> 性质：<input name="showtype" value="<%=showtype%>" /></p>
<p>展位单价：<input name="showprice" value="<%=SHI_Unitprice%>" /> 面积单位：<input name="showareaunit" value="<%=SHI_Landmeasure%>" /> 最小面积：<input name="showunit" value="<%=SHI_Minration%>" /> 总面积：<input name="showarea" value="<%=SHI_TotalArea%>" /></p>
<% } %>
<p>内容：<textarea name="dralevia" cols="60" rows="8"><%=content%></textarea></p>
<% if (datetype) { %><p>延长天数：<% foreach (int d in new int[] { 10, 30, 90, 180, 365 }) { %><input type="radio" name="rad" value="<%=d%>" /><%=d%>天 <% } %></p>
<% } else { %><p>有效期至：<input name="EndDate" /></p><% } %>
<p>主图：<span id="AT_IDimg"></span><input type="hidden" name="AT_ID" /> <input type="button" value="上传" onclick="upload('AT_ID', 'one')" /> 其他图片：<span id="AT_IDsimg"></span><input type="hidden" name="AT_IDs" /> <input type="button" value="上传" onclick="upload('AT_IDs', 'two')" /></p>
<p>联系人：<%=linkman%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=Email%> 公司：<%=UI_Name%></p>
<p><input type="submit" value="修改" /></p>
</form>
<% } %>
</asp:Content>
