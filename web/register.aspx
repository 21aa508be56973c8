<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.register" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>会员注册</h1>
<form method="post" action="GetCheckLoginInfo.<%=Suffix%>" onsubmit="return register(this)">
<input type="hidden" name="type" value="register" />
<p>用户名：<input name="UserName" /></p>
<p>密码：<input type="password" name="Pwd" /></p>
<p>Email：<input name="txtEmail" /></p>
<p>密码提示问题：<input name="txtKey" /></p>
<p>提示问题答案：<input name="txtwenti" /></p>
<p><label><input type="radio" name="uflag" value="1" checked="checked" />企业会员</label> <label><input type="radio" name="uflag" value="0" />个人会员</label></p>
<p><input type="submit" value="注册" /></p>
</form>
<script type="text/javascript">
function register(f) {
  var x = new XMLHttpRequest();
  x.onload = function () {
    var a = x.responseText.split(",");
    if (a[2]) alert(a[2]);
    if (a[1] == "True") location = f.uflag.value == "1" ? "user/index.<%=Suffix%>" : "person/index.<%=Suffix%>";
    else alert(a[0] == "index" ? "注册未成功：用户名已被使用，或激活邮件未能发出" : x.responseText);
  };
  var d = new FormData(f), body = new URLSearchParams({ Pwd: d.get("Pwd") }); d.delete("Pwd");
  x.open("POST", f.action + "?" + new URLSearchParams(d)); x.send(body); return false;
}
</script>
</asp:Content>
