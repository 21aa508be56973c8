<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.page404" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<p>您访问的页面不存在。<a href="<%=WebURL%>index.<%=Suffix%>">返回首页</a></p>
</asp:Content>
