<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.individualinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>个人信息</h1>
<form method="post" action="individualinfo.<%=Suffix%>">
<input type="hidden" name="type" value="<%= Ind == null ? "insert" : "update" %>" />
<p>姓名 <input name="txtname" value="<%=name%>" /> 性别 <select name="sext"><option value="1"<%= sex == "1" ? " selected=\"selected\"" : "" %>>男</option><option value="2"<%= sex == "2" ? " selected=\"selected\"" : "" %>>女</option></select></p>
<p>身份证号 <input name="txtcode" value="<%=code%>" /></p>
<p>地区 <span id="provinceidname"></span> <span id="citytypeidname"></span> <span id="areatypeidname"></span><input type="hidden" name="provinceid" value="<%= Ind == null ? 0 : Ind.Province_ID %>" /><input type="hidden" name="citytypeid" value="<%= Ind == null ? 0 : Ind.C_ID %>" /><input type="hidden" name="areatypeid" value="<%= Ind == null ? 0 : Ind.A_ID %>" /></p>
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
// the member's saved values, as the page's onload hands them (0 when the member has no area: the rendered values stay)
function IndividualLoad(sex, p, pn, c, cn, a, an) { if (p != 0) setarea("provinceid", p, pn); if (c != 0) setarea("citytypeid", c, cn); if (a != 0) setarea("areatypeid", a, an); }
</script>
<p>地址 <input name="txtaddress" value="<%=address%>" /> 邮编 <input name="txtpostcard" value="<%=postcode%>" /></p>
<p>电话 <input name="txtphone" value="<%=phone%>" /> 手机 <input name="txtMobile" value="<%=mobil%>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
