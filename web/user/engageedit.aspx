<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.engageedit" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<% if (ei != null) { %>
<form method="post">
<p>职位名称：<input name="EI_Job" value="<%=ei.EI_Job%>" /> 岗位：<%=ei.P_Name%> <input name="engageaid" value="<%=ei.P_ID%>" /> 部门：<input name="EI_Branch" value="<%=ei.EI_Branch%>" /></p>
<p>工作性质：<input name="EI_Type" value="<%=ei.EI_Type%>" /> 招聘人数：<input name="EI_Number" value="<%=ei.EI_Number%>" /> 有效期至：<input name="EI_EndDate" value="<%=dtime%>" /></p>
<p>工作地点：<%=ei.C_Name%> 省编号<input name="ProvinceID" value="<%=ei.Province_ID%>" /> 市编号<input name="citytypeid" value="<%=ei.C_ID%>" /> 区编号<input name="areatypeid" value="<%=ei.Area_ID%>" /></p>
<p>待遇：<input name="EI_Pay" value="<%=ei.EI_Pay%>" /> 学历：<input name="EI_Eb" value="<%=ei.EI_Eb%>" /> 年龄：<input name="EI_Age" value="<%=ei.EI_Age%>" /> 性别：<input name="EI_Sex" value="<%=ei.EI_Sex%>" /> 经验：<input name="EI_Experience" value="<%=ei.EI_Experience%>" /> 国籍：<input name="EI_Nationality" value="<%=ei.EI_Nationality%>" /></p>
<p>要求：<textarea name="EI_Request" cols="60" rows="6"><%=ei.EI_Request%></textarea></p>
<p>联系人：<%=eu.UI_LinkMan%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=ur.U_Email%></p>
<p><input type="submit" value="修改" /></p>
</form>
<% } %>
</asp:Content>
