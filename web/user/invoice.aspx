<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.invoice" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>申请发票</h1>
<form method="post" action="invoice.<%=Suffix%>">
<p>发票抬头 <input name="I_Title" /></p>
<p>金额 <input name="I_Money" /></p>
<p>产品 <input name="I_Product" /></p>
<p>收件人 <input name="I_Name" value="<%=linkman%>" /></p>
<p>邮寄地址 <input name="I_Address" value="<%=area%>" /> 邮编 <input name="I_PostCode" value="<%=post%>" /></p>
<p>说明<br /><textarea name="I_Content" rows="4" cols="60"></textarea></p>
<p><input type="submit" value="申请" /></p>
</form>
</asp:Content>
