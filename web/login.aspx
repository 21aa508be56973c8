<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.login" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>会员登录</h1>
<form method="post" action="GetCheckLoginInfo.<%=Suffix%>" onsubmit="return login(this)">
<p>用户名：<input name="UserName" /></p>
<p>密码：<input type="password" name="Pwd" /></p>
<p>验证码：<input name="Code" size="4" /> <img src="getkey.<%=Suffix%>" alt="验证码" /></p>
<p><label><input type="checkbox" name="save" value="1" />记住用户名</label></p>
<p><input type="submit" value="登录" /> <a href="getPassword.<%=Suffix%>">忘记密码</a> <a href="register.<%=Suffix%>">注册</a></p>
</form>
<script type="text/javascript">
function login(f) {
  var x = new XMLHttpRequest();
  x.onload = function () {
    var a = x.responseText;
    if (a == "company") location = "user/index.<%=Suffix%>";
    else if (a == "individual") location = "person/index.<%=Suffix%>";
    else alert({ Err: "密码错误", CodeErr: "验证码错误", noname: "没有这个用户名" }[a] || a);
  };
  var d = new FormData(f), body = new URLSearchParams({ Pwd: d.get("Pwd") }); d.delete("Pwd");
  x.open("POST", f.action + "?" + new URLSearchParams(d)); x.send(body); return false;
}
</script>
</asp:Content>
