<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.remit" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>汇款确认信息</h1>
<form method="post" action="remit.<%=Suffix%>">
<p>汇款人：<input name="R_Name" value="<%=linkman%>" /></p>
<p>电话：<input name="guohao" value="<%=LinkTelephone%>" />-<input name="quhao" value="<%=LinkQuHao%>" />-<input name="haoma" value="<%=LinkCard%>" />-<input name="fenjiahao" value="<%=LinkFenJiHao%>" /></p>
<p>邮箱：<input name="R_Email" value="<%=mail%>" /></p>
<p>汇款日期：<input name="R_Time" value="<%=DateTime.Now.ToString("yyyy-MM-dd")%>" /></p>
<p>汇款金额：<input name="R_Money" /></p>
<p>汇款银行：<input name="R_Bank" /></p>
<p>汇款帐号：<input name="R_Account" /></p>
<p>收款人：<input name="R_CName" /></p>
<p>收款帐号：<input name="R_CAccount" /></p>
<p><input type="submit" value="提交" /></p>
</form>
</asp:Content>
