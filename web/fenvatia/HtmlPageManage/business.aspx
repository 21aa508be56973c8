<%@ Page Language="C#" Inherits="fenvatia_HtmlPageManage_business" %>
<html>
<head><title>生成信息页</title>
<script type="text/javascript">function selecthtmlmodule(o){if(o.value)location.href='CreateHtmlPage.aspx?type='+o.value+'&strWhere=';}var selectothermodlue=selecthtmlmodule;</script>
</head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="hidweburl" runat="server" /><input type="hidden" id="hidsuffix" runat="server" />
模块 <asp:DropDownList ID="ddlmodule" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="">请选择</asp:ListItem></asp:DropDownList>
其他 <asp:DropDownList ID="ddlothermodule" runat="server">
<asp:ListItem Value="">请选择</asp:ListItem><asp:ListItem Value="brand">品牌</asp:ListItem><asp:ListItem Value="company">企业</asp:ListItem>
<asp:ListItem Value="job">人才</asp:ListItem><asp:ListItem Value="news">资讯</asp:ListItem><asp:ListItem Value="newstype">资讯栏目</asp:ListItem>
</asp:DropDownList>
</form>
</body>
</html>
