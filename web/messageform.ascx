<%@ Control Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">public string type = "", ids = "", uid = "", title = "", num = ""; public DataTable dtm;</script>
<h2>留言</h2>
<form method="get" action="<%=ResolveUrl("~/message.aspx")%>">
<input type="hidden" name="type" value="<%=type%>" /><input type="hidden" name="ids" value="<%=ids%>" /><input type="hidden" name="U_ID" value="<%=uid%>" />
<p>标题 <input name="title" value="<%=title%>" size="60" /></p>
<% if (dtm != null) foreach (DataRow r in dtm.Rows) { %><p><%=r["SM_Title"]%></p><% } %>
<p>内容 <textarea name="Content" rows="5" cols="60"></textarea></p>
<p>验证码 <input name="PassCode" size="4" /> <img src="<%=ResolveUrl("~/getkey.aspx")%>?key=MessVNum" alt="验证码" /></p>
<p><input type="submit" value="发送" /></p>
</form>
<script type="text/javascript">
function GetClickNum() { var x = new XMLHttpRequest(); x.onload = function () { document.getElementById("clicknum").innerHTML = x.responseText; }; x.open("GET", "<%=ResolveUrl("~/UpDataNum.aspx")%>?<%=num%>=<%=ids%>"); x.send(); }
</script>
