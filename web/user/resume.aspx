<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.resume" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>个人简历</h1>
<form method="post" action="resume.<%=Suffix%>">
<p>毕业学校 <input name="schoolname" value="<%=school%>" /> 专业 <input name="Speciality" value="<%=Speciality%>" /></p>
<p>学历 <select name="Schoolage"><% string[] sa = { "", "初中", "中专", "高中", "专科", "本科", "硕士", "博士", "博士后" }; for (int i = 1; i < sa.Length; i++) { %><option value="<%=i%>"<%= Schoolage == i.ToString() ? " selected=\"selected\"" : "" %>><%=sa[i]%></option><% } %></select></p>
<p>毕业时间 <input name="Gyear" value="<%=Gyear%>" /> 年 <input name="Gmonth" value="<%= Gmonth == "" ? "1" : Gmonth %>" /> 月 <input name="Gday" value="<%= Gday == "" ? "1" : Gday %>" /> 日</p>
<p>工作年限 <select name="JobYear"><% string[] jy = { "没有工作", "一年", "两年", "三年", "五年", "五年以上" }; for (int i = 0; i < jy.Length; i++) { %><option value="<%=i%>"<%= JobYear == i.ToString() ? " selected=\"selected\"" : "" %>><%=jy[i]%></option><% } %></select></p>
<p>意向职位 <input name="Intentjob" value="<%=Intentjob%>" /> 期望月薪 <input name="Intentpay" value="<%=Intentpay%>" /> 工作地区 <input name="areatypeid" value="<%= Re == null ? "" : Re.RE_Intentadd %>" /></p>
<p>工作经历<br /><textarea name="Experience" rows="6" cols="60"><%=Experience%></textarea></p>
<p>自我介绍<br /><textarea name="txtResume" rows="6" cols="60"><%=Resume%></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
