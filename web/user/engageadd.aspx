<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.engageadd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>职位名称：<input name="EI_Job" /> 岗位编号：<input name="engageaid" /> 部门：<input name="EI_Branch" /></p>
<p>工作性质：<input name="EI_Type" /> 招聘人数：<input name="EI_Number" /> 有效期至：<input name="EI_EndDate" /></p>
<p>工作地点：省编号<input name="provinceid" /> 市编号<input name="citytypeid" /> 区编号<input name="areatypeid" /></p>
<p>待遇：<input name="EI_Pay" /> 学历：<input name="EI_Eb" /> 年龄：<input name="EI_Age" /> 性别：<input name="EI_Sex" /> 经验：<input name="EI_Experience" /> 国籍：<input name="EI_Nationality" /></p>
<p>要求：<textarea name="EI_Request" cols="60" rows="6"></textarea></p>
<p>联系人：<%=eu.UI_LinkMan%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=ur.U_Email%></p>
<p><input type="submit" value="发布" /></p>
</form>
</asp:Content>
