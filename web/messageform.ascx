<%@ Control Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">public string type = "", ids = "", uid = "", title = "", num = "", linkmodule = ""; public DataTable dtm;</script>
<h2>留言</h2>
<form method="get" action="<%=ResolveUrl("~/message.aspx")%>" onsubmit="return sendmessage(this)">
<input type="hidden" name="type" value="<%=type%>" /><input type="hidden" name="ids" value="<%=ids%>" /><input type="hidden" name="U_ID" value="<%=uid%>" />
<p>标题 <input name="title" value="<%=title%>" size="60" /></p>
<% if (dtm != null) foreach (DataRow r in dtm.Rows) { %><p><%=r["SM_Title"]%></p><% } %>
<p><label><input type="checkbox" name="vs" value="visitor" />以游客身份留言</label> 联系人 <input name="linkman" /> 邮件 <input name="mail" /></p>
<p>内容 <textarea name="Content" rows="5" cols="60"></textarea></p>
<p>验证码 <input name="PassCode" size="4" /> <img src="<%=ResolveUrl("~/getkey.aspx")%>?key=MessVNum" alt="验证码" /></p>
<p><input type="submit" value="发送" /></p>
</form>
<script type="text/javascript">
function GetClickNum() {
  var x = new XMLHttpRequest();
  x.onload = function () {
    // ClickNum,html,messagenum,pause,linktype,struserinfo: the html is the contact block with the seller's shop link
    var a = /^(\d*),([\s\S]*),\d+,-?\d+,(-?\d*),/.exec(x.responseText) || ["", "", "", ""];
    document.getElementById("clicknum").innerHTML = a[1];
    document.getElementById("linkinfo").innerHTML = { "1": a[2], "0": "您的会员等级不能查看联系方式。", "-1": "游客不能查看联系方式，请先登录。" }[a[3]] || "";
  };
  x.open("GET", "<%=ResolveUrl("~/UpDataNum.aspx")%>?<%=num%>=<%=ids%>&moduleflag=<%=linkmodule%>"); x.send();
}
function sendmessage(f) {
  var x = new XMLHttpRequest();
  x.onload = function () {
    var a = x.responseText.split(",")[0];
    alert({ ok: "留言已发送", CodeErr: "验证码错误", nologin: "请先登录，或以游客身份留言", nomessage: "不能给自己留言", err: "留言未能发送" }[a] || a);
    if (a == "ok") location.reload();
  };
  x.open("GET", f.action + "?" + new URLSearchParams(new FormData(f))); x.send(); return false;
}
</script>
