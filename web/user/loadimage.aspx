<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.loadimage" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<script type="text/javascript">
function getimageid(i, id) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>ForUpload.aspx?At_ID=" + id, false); x.send(); document.getElementById("img").src = x.responseText; document.getElementsByName("At_ID")[0].value = id; }
function setuiname() { }
</script>
<h2><%=pagetitle%></h2>
<% if (ui_name == "1") { %><p>请先<a href="edituserinfo.<%=Suffix%>">填写企业资料</a>。</p><% } else { %>
<p><img id="img" alt="" src="" /></p>
<form method="post">
<p>图片编号：<input name="At_ID" /> <input type="submit" value="保存" /></p>
</form>
<% } %>
</asp:Content>
