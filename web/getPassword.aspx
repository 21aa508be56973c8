<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.getPassword" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>找回密码</h1>
<form method="post" action="GetValues.<%=Suffix%>" onsubmit="return getpassword(this)">
<input type="hidden" name="flag" value="password" />
<p>用户名：<input name="username" /></p>
<p>密码提示问题：<input name="question" /></p>
<p>提示问题答案：<input name="key" /></p>
<p>新密码：<input type="password" name="password" /></p>
<p><input type="submit" value="设置新密码" /></p>
</form>
<script type="text/javascript">
function getpassword(f) {
  var x = new XMLHttpRequest();
  x.onload = function () {
    var a = x.responseText;
    alert({ ok: "新密码已设置，请用它登录", qerr: "密码提示问题或答案不对", err: "没有这个用户名", not: "请填写每一项" }[a] || a);
    if (a == "ok") location = "login.<%=Suffix%>";
  };
  var d = new FormData(f), body = new URLSearchParams({ password: d.get("password") }); d.delete("password");
  x.open("POST", f.action + "?" + new URLSearchParams(d)); x.send(body); return false;
}
</script>
</asp:Content>
