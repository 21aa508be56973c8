<%@ Control Language="C#" %>
<script runat="server">public string key = "";</script>
<script type="text/javascript">
function GetClickNum() { var x = new XMLHttpRequest(); x.onload = function () { var c = document.getElementById("clicknum"); if (c) c.innerHTML = x.responseText.split(",")[0]; }; x.open("GET", "<%=ResolveUrl("~/UpDataNum.aspx")%>?<%=key%>"); x.send(); }
</script>
