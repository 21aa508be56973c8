<%@ Page Language="C#" Inherits="fenvatia_HtmlPageManage_CreateHtmlPage" %>
<form id="form1" runat="server"></form>
