<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.job" %>
<%@ Import Namespace="System.Data" %>
<%@ Register Src="~/shop/clicknum.ascx" TagName="clicknum" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (eu != null && eu.U_ID > 0) { %>
<h1><%=eui == null ? "" : eui.UI_Name%></h1>
<p><a href="<%=WebURL%>shop/index.<%=Suffix%>?u_name=<%=Server.UrlEncode(eu.U_Name)%>">商铺首页</a> 会员：<%=eu.U_Name%> <%=eu.UG_Name%><%=gradeimgurl == "" ? "" : "<img src=\"" + gradeimgurl + "\" alt=\"\" />"%> 第<%=year%>年<%=isshop == "0" ? " 未开通商铺" : ""%></p>
<h2><%=ei.EI_Job%></h2>
<p>岗位：<%=ei.P_Name%> 部门：<%=ei.EI_Branch%> 性质：<%=ei.EI_Type%> 地区：<%=ei.C_Name%> 人数：<%=ei.EI_Number%> 待遇：<%=ei.EI_Pay%> 学历：<%=ei.EI_Eb%> 年龄：<%=ei.EI_Age%> 性别：<%=ei.EI_Sex%> 经验：<%=ei.EI_Experience%> 国籍：<%=ei.EI_Nationality%></p>
<p>发布：<%=ei.EI_AddDate%> 截止：<%=ei.EI_EndDate%> 浏览：<%=ei.EI_ClickNum%>次</p>
<div><%=jobRequest%></div>
<form method="get" action="<%=WebURL%>addjobre.<%=Suffix%>" onsubmit="return jobre(this)">
<input type="hidden" name="job" value="user" /><input type="hidden" name="EI_ID" value="<%=ei_id%>" /><input type="submit" value="申请该职位" />
</form>
<form method="get" action="<%=WebURL%>addjobre.<%=Suffix%>" onsubmit="return jobre(this)">
<input type="hidden" name="job" value="tuijian" /><input type="hidden" name="txtjobname" value="<%:ei.EI_Job%>" /><input type="hidden" name="str_url" value="<%=WebURL%>shop/job.<%=Suffix%>?ei_id=<%=ei_id%>" />
<p>推荐给朋友：您的姓名 <input name="txtName" /> 您的邮件 <input name="txtemail1" /> 朋友的邮件 <input name="txtemail2" /> <input type="submit" value="推荐" /></p>
</form>
<script type="text/javascript">
function jobre(f) {
  var x = new XMLHttpRequest();
  x.onload = function () { alert({ ok3: "简历已投递", not1: "您已申请过该职位", resume: "请先填写简历", self: "不能申请自己发布的职位", ok2: "推荐邮件已发出", not: "未能完成，请稍后重试" }[x.responseText] || x.responseText); };
  x.open("GET", f.action + "?" + new URLSearchParams(new FormData(f))); x.send(); return false;
}
</script>
<% cn.key = "Shop_ID=" + eu.U_ID; %><uc1:clicknum ID="cn" runat="server" />
<h3>其他职位</h3>
<ul><% foreach (DataRow r in listinfo.Rows) { %><li><a href="<%=WebURL%>shop/job.<%=Suffix%>?ei_id=<%=r["EI_ID"]%>"><%=r["EI_Job"]%></a></li><% } %></ul>
<% } else { %>
<p>没有这条招聘信息。</p>
<% } %>
</asp:Content>
