<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.individualinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>个人信息修改</h1>
<form method="post" action="individualinfo.<%=Suffix%>">
<input type="hidden" name="type" value="<%= Ind == null ? "insert" : "update" %>" />
<input type="hidden" name="oldEmail" value="<%=uemail%>" />
<input type="hidden" name="At_ID" value="" />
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
