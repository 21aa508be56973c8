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
<p><span id="At_IDimg"></span><input type="hidden" name="At_ID" /> <input type="button" value="上传" onclick="upload('At_ID', 'one')" /> <input type="submit" value="保存" /></p>
<script type="text/javascript">
// fenvatia/UploadImage.aspx hands back "picture address,At_ID", "big,largest size in K", "err,picture types" or an error message
function upload(field, photo) {
    var w = window.open("<%=WebURL%>fenvatia/UploadImage.aspx?TabName=<%=TabName%>&photo=" + photo, "upload", "width=420,height=160");
    window.onmessage = function (e) {
        var a = String(e.data).split(","), f = document.getElementsByName(field)[0], s = document.getElementById(field + "img");
        if (e.source != w) return;
        if (a[0] == "big") alert("图片不能大于" + a[1] + "K");
        else if (a[0] == "err") alert("只能上传这些类型的图片：" + a[1]);
        else if (a.length != 2) alert(e.data);
        else { f.value = photo == "two" && f.value ? f.value + "," + a[1] : a[1]; s.innerHTML = (photo == "two" ? s.innerHTML : "") + "<img src=\"" + a[0] + "\" alt=\"\" />"; }
    };
}
</script>
</form>
<% } %>
</asp:Content>
