<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.individualinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>个人信息</h1>
<form method="post" action="individualinfo.<%=Suffix%>">
<input type="hidden" name="type" value="<%= Ind == null ? "insert" : "update" %>" />
<p>姓名 <input name="txtname" value="<%=name%>" /> 性别 <select name="sext"><option value="1"<%= sex == "1" ? " selected=\"selected\"" : "" %>>男</option><option value="2"<%= sex == "2" ? " selected=\"selected\"" : "" %>>女</option></select></p>
<p>身份证号 <input name="txtcode" value="<%=code%>" /></p>
<p>省 <input name="provinceid" value="<%= Ind == null ? 0 : Ind.Province_ID %>" /> 市 <input name="citytypeid" value="<%= Ind == null ? 0 : Ind.C_ID %>" /> 区 <input name="areatypeid" value="<%= Ind == null ? 0 : Ind.A_ID %>" /></p>
<p>地址 <input name="txtaddress" value="<%=address%>" /> 邮编 <input name="txtpostcard" value="<%=postcode%>" /></p>
<p>电话 <input name="txtphone" value="<%=phone%>" /> 手机 <input name="txtMobile" value="<%=mobil%>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
