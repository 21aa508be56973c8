<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.resumesend" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>职位申请记录</h1>
<form method="post" action="resumesend.<%=Suffix%>">
<p>共 <%=Countss%> 份申请</p>
<table>
<tr><th></th><th>职位</th><th>岗位</th><th>状态</th><th>查看</th></tr>
<% if (dt != null) foreach (DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%=r["ER_ID"]%>" /></td><td><%=r["EI_Job"]%></td><td><%=r["P_Name"]%></td><td><%=r["RE_Estate"]%></td><td><%= r["RE_LookType"].ToString() == "2" ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" value="删除" /></p>
</form>
</asp:Content>
