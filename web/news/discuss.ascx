<%@ Control Language="C#" %>
<script runat="server">public string ns_id = "", name = "";</script>
<form method="get" action="GetNewsDiscuss.aspx" onsubmit="return senddiscuss(this)">
<input type="hidden" name="ns_id" value="<%:ns_id%>" />
<p>用户名 <input name="U_Name" value="<%=name%>" /></p>
<p><textarea name="ND_Content" rows="5" cols="60"></textarea></p>
<p>验证码 <input name="txtCode" size="4" /> <img src="../getkey.aspx" alt="验证码" /> <input type="submit" value="发表评论" /></p>
</form>
<script type="text/javascript">
function senddiscuss(f) {
  var x = new XMLHttpRequest();
  x.onload = function () { alert(x.responseText == "OK" ? "评论已发表" : x.responseText); if (x.responseText == "OK") location.reload(); };
  x.open("GET", f.action + "?" + new URLSearchParams(new FormData(f))); x.send(); return false;
}
</script>
