<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.resumelist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>收到的简历 <%=EI_Name%></h1>
<form method="post" action="resumelist.<%=Suffix%>?ei_id=<%=Request.QueryString["ei_id"]%>">
<table>
<tr><th></th><th>申请人</th><th>状态</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%=r["ER_ID"]%>" /></td><td><a href="resumeinfo.<%=Suffix%>?RE_ID=<%=r["ER_ID"]%>"><%=r["UI_Name"]%></a></td><td><%=r["RE_Estate"]%> <%= r["RE_LookType"].ToString() == "2" ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" value="删除" /></p>
</form>
</asp:Content>
