<%@ Page Language="C#" Inherits="fenvatia_HtmlPageManage_CreateHtmlPage" %>
