<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.search.orderadd" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>订购：<%=es.SD_Title%></h1>
<p>单价：<%=es.SD_Price%>/<%=es.SD_Unit%> 卖家：<%=eui.UI_Name%></p>
<table><%=strfiled%></table>
<p id="login" style="display:none">请先<a href="../login.<%=Suffix%>">登录</a>再订购。</p>
<form method="get" action="GetOrderForm.<%=Suffix%>" onsubmit="return order(this)">
<input type="hidden" name="sd_id" value="<%=infoid%>" />
<p>数量 <input name="Number" /> <%=es.SD_Unit%></p>
<p>联系人 <input name="lxr" value="<%=LinkMan%>" /></p>
<p>电话 <input name="guobie" value="<%=LinkTel%>" size="4" />-<input name="quhao" value="<%=LinkQuHao%>" size="4" />-<input name="haoma" value="<%=LinkCard%>" />-<input name="fenjihao" value="<%=LinkFenJiHao%>" size="4" /></p>
<p>送货地址 <input name="lxdz" value="<%=LinkAddress%>" size="60" /></p>
<p>验证码 <input name="Code" size="4" /> <img src="../getkey.<%=Suffix%>" alt="验证码" /></p>
<p><input type="submit" value="订购" /></p>
</form>
<script type="text/javascript">
function iflogin() { if (document.cookie.indexOf("U_ID=") < 0) document.getElementById("login").style.display = ""; }
function order(f) {
  var x = new XMLHttpRequest();
  x.onload = function () {
    var a = x.responseText;
    alert({ OK: "订购成功", CodeErr: "验证码错误", Err1: "不能订购自己的信息", Err2: "请填写数量", Err3: "该信息已过期", Err4: "订单未能保存", Err5: "数量不对", Err6: "订购出错，请确认已登录、数量为数字", Err7: "没有这条信息" }[a] || a);
    if (a == "OK") location = "sell.<%=Suffix%>?flag=offer&infoid=<%=infoid%>";
  };
  x.open("GET", f.action + "?" + new URLSearchParams(new FormData(f))); x.send(); return false;
}
</script>
</asp:Content>
