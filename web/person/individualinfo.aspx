<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.individualinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>个人信息修改</h1>
<form method="post" action="individualinfo.<%=Suffix%>">
<input type="hidden" name="type" value="<%= Ind == null ? "insert" : "update" %>" />
<input type="hidden" name="oldEmail" value="<%=uemail%>" />
<p>照片：<img id="img" alt="" src="" /><span id="At_IDimg"></span><input type="hidden" name="At_ID" value="" /> <input type="button" value="上传" onclick="upload('At_ID', 'one')" /></p>
<script type="text/javascript">
function getimageid(i, id) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>ForUpload.aspx?At_ID=" + id); x.onload = function () { document.getElementById("img").src = x.responseText; }; x.send(); }
</script>
<script type="text/javascript">
// fenvatia/UploadImage.aspx hands back "picture address,At_ID", "big,largest size in K", "err,picture types" or an error message
function upload(field, photo) {
    var w = window.open("<%=WebURL%>fenvatia/UploadImage.aspx?TabName=<%=TabName%>&photo=" + photo, "upload", "width=420,height=160");
    window.onmessage = function (e) {
        var a = String(e.data).split(","), f = document.getElementsByName(field)[0], s = document.getElementById(field + "img");
        if (e.source != w) return;
        if (a[0] == "big") alert("图片不能大于" + a[1] + "K");
        else if (a[0] == "err") alert("只能上传这些类型的图片：" + a[1]);
        else if (a.length != 2) alert(e.data);
        else { f.value = photo == "two" && f.value ? f.value + "," + a[1] : a[1]; s.innerHTML = (photo == "two" ? s.innerHTML : "") + "<img src=\"" + a[0] + "\" alt=\"\" />"; }
    };
}
</script>
<p>会员名：<%=username%></p>
<p>姓名：<input name="txtname" value="<%=name%>" /></p>
<p>性别：<input type="radio" name="sext" value="1"<%= sex != "2" ? " checked" : "" %> />先生 <input type="radio" name="sext" value="2"<%= sex == "2" ? " checked" : "" %> />女士</p>
<p>地区：<span id="provinceidname"></span> <span id="citytypeidname"></span> <span id="areatypeidname"></span><input type="hidden" name="provinceid" value="<%= Ind == null ? 0 : Ind.Province_ID %>" /><input type="hidden" name="citytypeid" value="<%= Ind == null ? 0 : Ind.C_ID %>" /><input type="hidden" name="areatypeid" value="<%= Ind == null ? 0 : Ind.A_ID %>" /></p>
<ul id="provinceids"></ul><ul id="citytypeids"></ul><ul id="areatypeids"></ul>
<script type="text/javascript">
// GetType.aspx answers the provinces (selectprovinceinfo), a province's cities (selectcityinfo), a city's areas (selectareainfo)
function getarea(q, box) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?type=" + q); x.onload = function () { document.getElementById(box).innerHTML = x.responseText; }; x.send(); }
function setarea(n, id, name) { document.getElementsByName(n)[0].value = id; document.getElementById(n + "name").innerHTML = name; }
function selectprovinceinfo(id, name) { setarea("provinceid", id, name); setarea("citytypeid", 0, ""); setarea("areatypeid", 0, ""); document.getElementById("areatypeids").innerHTML = ""; getarea("city&Province_ID=" + id, "citytypeids"); }
function selectcityinfo(id, name) { setarea("citytypeid", id, name); setarea("areatypeid", 0, ""); getarea("area&City_ID=" + id, "areatypeids"); }
function selectareainfo(id, name) { setarea("areatypeid", id, name); }
getarea("province", "provinceids");
</script>
<script type="text/javascript">
// the member's saved values, as the page's onload hands them
function IndividualLoad(sex, p, pn, c, cn, a, an) { setarea("provinceid", p, pn); setarea("citytypeid", c, cn); setarea("areatypeid", a, an); }
</script>
<p>地址：<input name="txtaddress" value="<%=address%>" /></p>
<p>身份证号：<input name="txtcode" value="<%=code%>" /></p>
<p>邮编：<input name="txtpostcard" value="<%=postcode%>" /></p>
<p>电话：<input name="guohao" value="<%=guohao%>" />-<input name="quhao" value="<%=quhao%>" />-<input name="txtphone" value="<%=phone%>" />-<input name="fenjiahao" value="<%=fenjihao%>" /></p>
<p>手机：<input name="txtMobile" value="<%=mobil%>" /></p>
<p>邮箱：<input name="email" value="<%=uemail%>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
