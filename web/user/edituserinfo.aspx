<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.edituserinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>完善联系资料</h1>
<form method="post" action="edituserinfo.<%=Suffix%>">
<input type="hidden" name="oldEmail" value="<%=email%>" />
<p>公司名称 <input name="companyname" value="<%=companyname%>" /></p>
<p>公司类别 <span id="companyidname"></span><input type="hidden" name="companyid" value="<%=eui.UT_ID%>" /> 性质 <input name="utype" value="<%=Character%>" /></p>
<ul id="companytypes"></ul>
<script type="text/javascript">
// GetType.aspx answers the company types: the choices (selectcompanytypeinfo) $ the tree (selectcompanytype opens a type)
function getcompanytype(id) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?type=" + (id ? "companylist&UT_ID=" + id : "companytypelist")); x.onload = function () { var a = x.responseText.split("$"); document.getElementById("companytypes").innerHTML = (a.length > 1 ? a[a.length - 2] : "") + a[a.length - 1]; }; x.send(); }
function selectcompanytypeinfo(id, name) { document.getElementsByName("companyid")[0].value = id; document.getElementById("companyidname").innerHTML = name; }
function selectcompanytype(id) { getcompanytype(id); }
getcompanytype(0);
</script>
<p>联系人 <input name="linkman" value="<%=linkman%>" /> 性别 <select name="sext"><option value=""></option><option value="1">先生</option><option value="0">女士</option></select></p>
<p>部门 <input name="section" value="<%=section%>" /> 职位 <input name="post" value="<%=post%>" /></p>
<p>Email <input name="email" value="<%=email%>" /></p>
<p>电话 <input name="guohao" value="<%=tephongh%>" /> - <input name="quhao" value="<%=eui.UI_LinkQuHao%>" /> - <input name="haoma" value="<%=eui.UI_LinkCard%>" /> - <input name="fenjiahao" value="<%=eui.UI_LinkFenJiHao%>" /></p>
<p>传真 <input name="gh" value="<%=faxgh%>" /> - <input name="qh" value="<%=eui.UI_Fax%>" /> - <input name="hm" value="<%=eui.UI_FHaoMa%>" /> - <input name="fjh" value="<%=eui.UI_FJiHao%>" /></p>
<p>手机 <input name="lbMobile" value="<%=Mobil%>" /> 联系方式 <input name="modeway" value="<%=eui.U_Way%>" /></p>
<p>地区 <span id="provinceidname"></span> <span id="citytypeidname"></span> <span id="areatypeidname"></span><input type="hidden" name="provinceid" value="<%=eui.Province_ID%>" /><input type="hidden" name="citytypeid" value="<%=eui.C_ID%>" /><input type="hidden" name="areatypeid" value="<%=eui.Area_ID%>" /></p>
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
function loadtype(p, pn, c, cn, a, an, ut, utn, character, sex, way) { setarea("provinceid", p, pn); setarea("citytypeid", c, cn); setarea("areatypeid", a, an); selectcompanytypeinfo(ut, utn); document.getElementsByName("sext")[0].value = sex; }
</script>
<p>详细地址 <input name="txtarea" value="<%=Area%>" /> 邮编 <input name="txtpostcard" value="<%=Postcode%>" /></p>
<p>公司网址 <input name="homepage" value="<%=homepage%>" /></p>
<p>供应产品 <input name="supplyproduct" value="<%=supplyp%>" /> 采购产品 <input name="buyproduct" value="<%=buyp%>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
