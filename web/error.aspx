<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.error" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<p>操作出错，请稍后再试。<a href="<%=WebURL%>index.<%=Suffix%>">返回首页</a></p>
</asp:Content>
