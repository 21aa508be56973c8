<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.engageedit" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<% if (ei != null) { %>
<form method="post">
<p>职位名称：<input name="EI_Job" value="<%=ei.EI_Job%>" /> 岗位：<span id="engageaidname"><%=ei.P_Name%></span><input type="hidden" name="engageaid" value="<%=ei.P_ID%>" /> 部门：<input name="EI_Branch" value="<%=ei.EI_Branch%>" /></p>
<p>工作性质：<input name="EI_Type" value="<%=ei.EI_Type%>" /> 招聘人数：<input name="EI_Number" value="<%=ei.EI_Number%>" /> 有效期至：<input name="EI_EndDate" value="<%=dtime%>" /></p>
<ul id="jobs"></ul>
<script type="text/javascript">
// GetType.aspx answers the posts, each choosing itself (selectjoblist)
function selectjoblist(id, name) { document.getElementsByName("engageaid")[0].value = id; document.getElementById("engageaidname").innerHTML = name; }
var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?type=jobtype"); x.onload = function () { document.getElementById("jobs").innerHTML = x.responseText; }; x.send();
</script>
<p>工作地点：<span id="ProvinceIDname"></span> <span id="citytypeidname"></span> <span id="areatypeidname"></span><input type="hidden" name="ProvinceID" value="<%=ei.Province_ID%>" /><input type="hidden" name="citytypeid" value="<%=ei.C_ID%>" /><input type="hidden" name="areatypeid" value="<%=ei.Area_ID%>" /></p>
<ul id="ProvinceIDs"></ul><ul id="citytypeids"></ul><ul id="areatypeids"></ul>
<script type="text/javascript">
// GetType.aspx answers the provinces (selectprovinceinfo), a province's cities (selectcityinfo), a city's areas (selectareainfo)
function getarea(q, box) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?type=" + q); x.onload = function () { document.getElementById(box).innerHTML = x.responseText; }; x.send(); }
function setarea(n, id, name) { document.getElementsByName(n)[0].value = id; document.getElementById(n + "name").innerHTML = name; }
function selectprovinceinfo(id, name) { setarea("ProvinceID", id, name); setarea("citytypeid", 0, ""); setarea("areatypeid", 0, ""); document.getElementById("areatypeids").innerHTML = ""; getarea("city&Province_ID=" + id, "citytypeids"); }
function selectcityinfo(id, name) { setarea("citytypeid", id, name); setarea("areatypeid", 0, ""); getarea("area&City_ID=" + id, "areatypeids"); }
function selectareainfo(id, name) { setarea("areatypeid", id, name); }
getarea("province", "ProvinceIDs");
</script>
<script type="text/javascript">
// the job's saved values, as the page's onload hands them
function loadpostcity(p, c, a, pn, cn, an, post, postname) { setarea("ProvinceID", p, pn); setarea("citytypeid", c, cn); setarea("areatypeid", a, an); selectjoblist(post, postname); }
</script>
<p>待遇：<input name="EI_Pay" value="<%=ei.EI_Pay%>" /> 学历：<input name="EI_Eb" value="<%=ei.EI_Eb%>" /> 年龄：<input name="EI_Age" value="<%=ei.EI_Age%>" /> 性别：<input name="EI_Sex" value="<%=ei.EI_Sex%>" /> 经验：<input name="EI_Experience" value="<%=ei.EI_Experience%>" /> 国籍：<input name="EI_Nationality" value="<%=ei.EI_Nationality%>" /></p>
<p>要求：<textarea name="EI_Request" cols="60" rows="6"><%=ei.EI_Request%></textarea></p>
<p>联系人：<%=eu.UI_LinkMan%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=ur.U_Email%></p>
<p><input type="submit" value="修改" /></p>
</form>
<% } %>
</asp:Content>
