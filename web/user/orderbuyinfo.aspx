<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.orderbuyinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>查看订单 <%=euid.OF_Code%></h1>
<table>
<tr><th>商品</th><td><%= es == null ? "" : es.SD_Title %></td></tr>
<tr><th>卖家</th><td><%= eu == null ? "" : eu.U_Name %> <%= euii == null ? "" : euii.UI_Name + " " + euii.UI_LinkMan %> <%=tephone%></td></tr>
<tr><th>单价</th><td><%=euid.OF_Price%> 总价 <%=allgoods%> 订单金额 <%=euid.OF_Money%></td></tr>
<tr><th>运费</th><td><%=euid.OF_Carriage%> <%=CBear%> <%=CBegin%></td></tr>
<tr><th>状态</th><td><%=euid.OF_Type%></td></tr>
</table>
<% string act = "orderbuyinfo." + Suffix + "?OF_ID=" + euid.OF_ID; %>
<form method="post" action="<%=act%>">
<p>数量 <input name="txtNumber" value="<%=euid.OF_Number%>" /></p>
<p>收货人 <input name="txtLinkMan" value="<%=euid.LinkMan%>" /></p>
<p>电话 <input name="sguobie" value="<%=euid.LinkTel%>" /> - <input name="squhao" value="<%=euid.LinkQuHao%>" /> - <input name="shaoma" value="<%=euid.LinkCard%>" /> - <input name="sfenjihao" value="<%=euid.LinkFenJiHao%>" /></p>
<p>地址 <input name="txtLinkAddress" value="<%=euid.LinkAddress%>" /></p>
<p>备注 <textarea name="tbOF_remark"><%=euid.OF_remark%></textarea></p>
<p><input type="submit" value="修改订单" /></p>
</form>
<form method="post" action="<%=act%>&amp;type=2"><input type="submit" name="pay" value="确认运费并付款" /></form>
<form method="post" action="<%=act%>&amp;type=5"><input type="submit" name="receive" value="确认收货" /></form>
<form method="post" action="<%=act%>&amp;type=6"><input type="submit" name="finish" value="完成交易" /></form>
</asp:Content>
