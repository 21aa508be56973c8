<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.ordersaleinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>修改订单 <%=euid.OF_Code%></h1>
<table>
<tr><th>商品</th><td><%= es == null ? "" : es.SD_Title %></td></tr>
<tr><th>买家</th><td><%= eu == null ? "" : eu.U_Name %> <%= euii == null ? "" : euii.UI_Name + " " + euii.UI_LinkMan %> <%=tephone%></td></tr>
<tr><th>收货人</th><td><%=euid.LinkMan%> <%=euid.LinkAddress%></td></tr>
<tr><th>单价</th><td><%=euid.OF_Price%> 总价 <%=allgoods%> 订单金额 <%=euid.OF_Money%></td></tr>
<tr><th>运费</th><td><%=euid.OF_Carriage%> <%=CBear%> <%=CBegin%></td></tr>
<tr><th>状态</th><td><%=euid.OF_Type%></td></tr>
</table>
<% string act = "ordersaleinfo." + Suffix + "?OF_ID=" + euid.OF_ID; %>
<form method="post" action="<%=act%>">
<p>单价 <input name="txtPrice" value="<%=euid.OF_Price%>" /> 数量 <input name="txtNumber" value="<%=euid.OF_Number%>" /></p>
<p>运费 <input name="txtCarriage" value="<%=euid.OF_Carriage%>" />
<label><input type="radio" name="cbear" value="0" <%= euid.OF_CBear ? "" : "checked" %> />卖家承担</label>
<label><input type="radio" name="cbear" value="1" <%= euid.OF_CBear ? "checked" : "" %> />买家承担</label></p>
<p><label><input type="radio" name="cbegin" value="0" <%= euid.OF_CBegin ? "" : "checked" %> />款到发货</label>
<label><input type="radio" name="cbegin" value="1" <%= euid.OF_CBegin ? "checked" : "" %> />货到付款</label></p>
<p><input type="submit" value="修改订单" /></p>
</form>
<form method="post" action="<%=act%>&amp;type=3"><input type="submit" name="money" value="确认收款" /></form>
<form method="post" action="<%=act%>&amp;type=4"><input type="submit" name="goods" value="确认发货" /></form>
</asp:Content>
