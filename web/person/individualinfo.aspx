<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.individualinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>个人信息修改</h1>
<form method="post" action="individualinfo.<%=Suffix%>">
<input type="hidden" name="type" value="<%= Ind == null ? "insert" : "update" %>" />
<input type="hidden" name="oldEmail" value="<%=uemail%>" />
<input type="hidden" name="At_ID" value="" />
<p>会员名：<%=username%></p>
<p>姓名：<input name="txtname" value="<%=name%>" /></p>
<p>性别：<input type="radio" name="sext" value="1"<%= sex != "2" ? " checked" : "" %> />先生 <input type="radio" name="sext" value="2"<%= sex == "2" ? " checked" : "" %> />女士</p>
<p>地区编号（<%= Ind == null ? "" : Ind.P_Name + " " + Ind.C_Name + " " + Ind.A_Name %>）：省 <input name="provinceid" value="<%= Ind == null ? 0 : Ind.Province_ID %>" /> 市 <input name="citytypeid" value="<%= Ind == null ? 0 : Ind.C_ID %>" /> 区 <input name="areatypeid" value="<%= Ind == null ? 0 : Ind.A_ID %>" /></p>
<p>地址：<input name="txtaddress" value="<%=address%>" /></p>
<p>身份证号：<input name="txtcode" value="<%=code%>" /></p>
<p>邮编：<input name="txtpostcard" value="<%=postcode%>" /></p>
<p>电话：<input name="guohao" value="<%=guohao%>" />-<input name="quhao" value="<%=quhao%>" />-<input name="txtphone" value="<%=phone%>" />-<input name="fenjiahao" value="<%=fenjihao%>" /></p>
<p>手机：<input name="txtMobile" value="<%=mobil%>" /></p>
<p>邮箱：<input name="email" value="<%=uemail%>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
