<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.orderlist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>查看订单 <%=euid.OF_Code%></h1>
<p>状态：<%=type%></p>
<table>
<tr><th>商品</th><td><%= es == null ? "" : es.SD_Title %></td></tr>
<tr><th>单价</th><td><%=euid.OF_Price%> 数量 <%=euid.OF_Number%> <%= es == null ? "" : es.SD_Unit %> 总价 <%=allgoods%> 订单金额 <%=euid.OF_Money%></td></tr>
<tr><th>运费</th><td><%=euid.OF_Carriage%> <%=CBear%> <%=CBegin%></td></tr>
<tr><th>下单时间</th><td><%=euid.OF_BeginTime%> <%=Achieye%></td></tr>
<tr><th>买家汇款</th><td><%=BmoneyTime%></td></tr>
<tr><th>卖家收款</th><td><%=AmoneyTime%></td></tr>
<tr><th>卖家发货</th><td><%=BgoodsTime%></td></tr>
<tr><th>买家收货</th><td><%=AgoodsTime%></td></tr>
<tr><th>收货人</th><td><%=euid.LinkMan%> <%=LinkTel%> <%=euid.LinkAddress%></td></tr>
<tr><th>备注</th><td><%=euid.OF_remark%></td></tr>
<tr><th>卖家</th><td><%=euii == null ? "" : euii.UI_Name + " " + euii.UI_LinkMan%> <%=tephone%></td></tr>
<tr><th>买家</th><td><%=eu == null ? "" : eu.U_Name%></td></tr>
</table>
<script>
// the seller confirms the money (3) or the shipping (4) on ordersaleinfo, the buyer pays (2) or receives (5) on orderbuyinfo
function onupdateof(id, type) {
  var f = document.createElement("form");
  f.method = "post";
  f.action = (type == 2 || type == 5 ? "orderbuyinfo" : "ordersaleinfo") + ".<%=Suffix%>?OF_ID=" + id + "&type=" + type;
  document.body.appendChild(f);
  f.submit();
}
</script>
</asp:Content>
