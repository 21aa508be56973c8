<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.resumesend" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>职位申请记录</h1>
<form method="post" action="resumesend.<%=Suffix%>">
<table>
<tr><th></th><th>职位</th><th>申请人</th><th>状态</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="SD_ID" value="<%=r["ER_ID"]%>" /></td><td><%=r["EI_Job"]%></td><td><%=r["UI_Name"]%></td><td><%=r["RE_Estate"]%> <%= r["RE_LookType"].ToString() == "2" ? "已查看" : "未查看" %></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><input type="submit" value="删除" /></p>
</form>
</asp:Content>
