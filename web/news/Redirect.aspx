<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.news.Redirect" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<%=cueinfo%>
<script type="text/javascript">
function Showok() {
  var x = new XMLHttpRequest();
  x.onload = function () {
    var a = x.responseText.split("$");
    if (a[0] == "ok") location = document.getElementById("newurl").value;
    else location = "Redirect.<%=Suffix%>?type=1&ret=" + a[1] + "&old=" + encodeURIComponent(document.getElementById("geturl").value);
  };
  x.open("GET", "GetChargeNews.<%=Suffix%>?type=1&ns_id=" + document.getElementById("NID").value + "&webmoney=" + document.getElementById("hwebmoney").value + "&money=" + document.getElementById("hmoney").value);
  x.send();
}
function Showno() { location = document.getElementById("geturl").value; }
</script>
</asp:Content>
