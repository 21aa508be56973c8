<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.engageinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<% if (ei != null) { %>
<p>职位名称：<%=ei.EI_Job%> 岗位：<%=P_Name%> 部门：<%=ei.EI_Branch%></p>
<p>工作性质：<%=ei.EI_Type%> 招聘人数：<%=ei.EI_Number%> 有效期至：<%=endtime%> 工作地点：<%=C_Name%></p>
<p>待遇：<%=ei.EI_Pay%> 学历：<%=ei.EI_Eb%> 年龄：<%=ei.EI_Age%> 性别：<%=ei.EI_Sex%> 经验：<%=ei.EI_Experience%> 国籍：<%=ei.EI_Nationality%></p>
<p>要求：<%=ei.EI_Request%></p>
<p>联系人：<%=eu.UI_LinkMan%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=ur.U_Email%></p>
<p><a href="engageedit.<%=Suffix%>?EI_ID=<%=ei.EI_ID%>">修改</a></p>
<% } %>
</asp:Content>
