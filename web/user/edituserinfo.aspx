<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.edituserinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>完善联系资料</h1>
<form method="post" action="edituserinfo.<%=Suffix%>">
<input type="hidden" name="oldEmail" value="<%=email%>" />
<p>公司名称 <input name="companyname" value="<%=companyname%>" /></p>
<p>公司类别编号 <input name="companyid" value="<%=eui.UT_ID%>" /> 性质 <input name="utype" value="<%=Character%>" /></p>
<p>联系人 <input name="linkman" value="<%=linkman%>" /> 性别 <select name="sext"><option value=""></option><option value="1">先生</option><option value="0">女士</option></select></p>
<p>部门 <input name="section" value="<%=section%>" /> 职位 <input name="post" value="<%=post%>" /></p>
<p>Email <input name="email" value="<%=email%>" /></p>
<p>电话 <input name="guohao" value="<%=tephongh%>" /> - <input name="quhao" value="<%=eui.UI_LinkQuHao%>" /> - <input name="haoma" value="<%=eui.UI_LinkCard%>" /> - <input name="fenjiahao" value="<%=eui.UI_LinkFenJiHao%>" /></p>
<p>传真 <input name="gh" value="<%=faxgh%>" /> - <input name="qh" value="<%=eui.UI_Fax%>" /> - <input name="hm" value="<%=eui.UI_FHaoMa%>" /> - <input name="fjh" value="<%=eui.UI_FJiHao%>" /></p>
<p>手机 <input name="lbMobile" value="<%=Mobil%>" /> 联系方式 <input name="modeway" value="<%=eui.U_Way%>" /></p>
<p>省 <input name="provinceid" value="<%=eui.Province_ID%>" /> 市 <input name="citytypeid" value="<%=eui.C_ID%>" /> 区 <input name="areatypeid" value="<%=eui.Area_ID%>" /></p>
<p>详细地址 <input name="txtarea" value="<%=Area%>" /> 邮编 <input name="txtpostcard" value="<%=Postcode%>" /></p>
<p>公司网址 <input name="homepage" value="<%=homepage%>" /></p>
<p>供应产品 <input name="supplyproduct" value="<%=supplyp%>" /> 采购产品 <input name="buyproduct" value="<%=buyp%>" /></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
