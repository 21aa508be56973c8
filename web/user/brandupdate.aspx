<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.brandupdate" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>品牌名称：<input name="txtname" value="<%=type%>" /></p>
<p>分类：<span id="typename"><%=ptname%></span><input type="hidden" name="supplyid" value="<%=ptid%>" /></p>
<ul id="types"></ul>
<script type="text/javascript">
// GetType.aspx answers the supply categories: the choices (selecttypeinfo) $ the tree (selecttypelist opens a category)
function gettype(id) { var x = new XMLHttpRequest(); x.open("GET", "<%=WebURL%>GetType.aspx?type=productlist&m_id=1" + (id ? "&PT_ID=" + id : "")); x.onload = function () { var a = x.responseText.split("$"); document.getElementById("types").innerHTML = (a.length > 1 ? a[a.length - 2] : "") + a[a.length - 1]; }; x.send(); }
function selecttypeinfo(id, name) { document.getElementsByName("supplyid")[0].value = id; document.getElementById("typename").innerHTML = name; }
function selecttypelist(id) { gettype(id); }
gettype(0);
</script>
<p>说明：<textarea name="txtsm" cols="60" rows="8"><%=remark%></textarea></p>
<p>主图：<span id="AT_IDimg"></span><input type="hidden" name="AT_ID" value="<%=At_ID%>" /> <input type="button" value="上传" onclick="upload('AT_ID', 'one')" /> 其他图片：<span id="A_IDimg"></span><input type="hidden" name="A_ID" value="<%=At_IDs%>" /> <input type="button" value="上传" onclick="upload('A_ID', 'two')" /></p>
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
<p>发布时间：<%=time%></p>
<p><input type="submit" value="修改" /></p>
</form>
</asp:Content>
