<%@ Page Language="C#" Inherits="UploadImage" %>
<html>
<head><title>上传图片</title>
<script type="text/javascript">
// the upload sets window.returnValue and closes this window: the page that opened it gets the value
window.onunload = function () { if (window.returnValue && window.opener) window.opener.postMessage(window.returnValue, location.origin); };
</script>
</head>
<body>
<form id="form1" runat="server">
<asp:FileUpload ID="file1" runat="server" />
<asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" />
<asp:Button ID="Button2" runat="server" Text="关闭" />
</form>
</body>
</html>
