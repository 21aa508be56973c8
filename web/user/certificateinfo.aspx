<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.certificateinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>证书名称：<input name="txtname" value="<%=name%>" /> 发证机构：<input name="txtorgan" value="<%=organ%>" /> 证书类型：<input name="txttype" value="<%=mce == null ? 1 : mce.CE_Type%>" /></p>
<p>生效日期：<input name="txtbegin" value="<%=begin%>" /> 有效期至：<input name="txtupto" value="<%=upto%>" /> 添加时间：<%=addtime%></p>
<p><% if (At_ID != "") { %><img src="<%=WebURL + At_ID%>" alt="" /><% } %> 主图：<span id="AT_IDimg"></span><input type="hidden" name="AT_ID" /> <input type="button" value="上传" onclick="upload('AT_ID', 'one')" /> 其他图片：<span id="A_IDimg"></span><input type="hidden" name="A_ID" /> <input type="button" value="上传" onclick="upload('A_ID', 'two')" /></p>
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
<p>审核：<%=A_IsAudited%> <%=shenhe%> <%=tuijian%></p>
<p><input type="submit" value="修改" /></p>
</form>
</asp:Content>
