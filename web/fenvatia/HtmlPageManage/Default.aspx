<%@ Page Language="C#" Inherits="fenvatia_HtmlPageManage_Default" %>
<html>
<head><title>生成静态页</title>
<script type="text/javascript">function createindex(t){location.href='CreateHtmlPage.aspx?type='+t;}</script>
</head>
<body>
<form id="form1" runat="server">
网站首页 <asp:Label ID="lblindexdate" runat="server" /> <input type="button" id="btnindex" runat="server" onclick="createindex('index')" /> <asp:HyperLink ID="hlindex" runat="server" Text="查看" /><br />
<asp:DropDownList ID="ddlmodule" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlmodule_SelectedIndexChanged" />
<asp:Label ID="lblmoduleindex" runat="server" /> <input type="button" id="btnmodule" runat="server" /> <asp:HyperLink ID="hlmodule" runat="server" Text="查看" /><br />
企业首页 <asp:Label ID="lblcorporationindex" runat="server" /> <input type="button" id="btncorporationindex" runat="server" onclick="createindex('company')" /> <asp:HyperLink ID="hlcorporationindex" runat="server" Text="查看" /><br />
资讯首页 <asp:Label ID="lblnewsindex" runat="server" /> <input type="button" id="btnnewsindex" runat="server" onclick="createindex('news')" /> <asp:HyperLink ID="hlnewsindex" runat="server" Text="查看" /><br />
人才首页 <asp:Label ID="lbljobindex" runat="server" /> <input type="button" id="btnjobindex" runat="server" onclick="createindex('job')" /> <asp:HyperLink ID="hljobindex" runat="server" Text="查看" /><br />
品牌首页 <asp:Label ID="lblbrandindex" runat="server" /> <input type="button" id="btnbrandindex" runat="server" onclick="createindex('brand')" /> <asp:HyperLink ID="hlbrandindex" runat="server" Text="查看" /><br />
<a href="business.aspx">生成信息页</a>
</form>
</body>
</html>
