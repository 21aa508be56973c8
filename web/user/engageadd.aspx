<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.engageadd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>职位名称：<input name="EI_Job" /> 岗位：<span id="engageaidname"></span><input type="hidden" name="engageaid" /> 部门：<input name="EI_Branch" /></p>
<ul id="jobs"></ul>
<script type="text/javascript">
// GetType.aspx answers the posts, each choosing itself (selectjoblist)
function selectjoblist(id, name) { document.getElementsByName("engageaid")[0].value = id; document.getElementById("engageaidname").innerHTML = name; }
var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?type=jobtype"); x.onload = function () { document.getElementById("jobs").innerHTML = x.responseText; }; x.send();
</script>
<p>工作性质：<input name="EI_Type" /> 招聘人数：<input name="EI_Number" /> 有效期至：<input name="EI_EndDate" /></p>
<p>工作地点：<span id="provinceidname"></span> <span id="citytypeidname"></span> <span id="areatypeidname"></span><input type="hidden" name="provinceid" value="" /><input type="hidden" name="citytypeid" value="" /><input type="hidden" name="areatypeid" value="" /></p>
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
<p>待遇：<input name="EI_Pay" /> 学历：<input name="EI_Eb" /> 年龄：<input name="EI_Age" /> 性别：<input name="EI_Sex" /> 经验：<input name="EI_Experience" /> 国籍：<input name="EI_Nationality" /></p>
<p>要求：<textarea name="EI_Request" cols="60" rows="6"></textarea></p>
<p>联系人：<%=eu.UI_LinkMan%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=ur.U_Email%></p>
<p><input type="submit" value="发布" /></p>
</form>
</asp:Content>
