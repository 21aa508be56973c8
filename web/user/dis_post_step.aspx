<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.dis_post_step" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>发布信息：第一步</h2>
<form method="get" action="dis_post_step_2.<%=Suffix%>">
<input type="hidden" name="mid" value="<%=mid%>" />
<p>信息类型：<select name="flag"><% if (sItems != "") foreach (string s in sItems.Split('&')) { %><option value="<%=s.Split('$')[0]%>"><%=s.Split('$')[1]%></option><% } %></select></p>
<p>分类编号：<input name="productype" /></p>
<p>信息标题：<input name="productname" /></p>
<p><input type="submit" value="下一步" /></p>
</form>
</asp:Content>
