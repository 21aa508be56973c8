<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.Redirect" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<p><%=ErrInfo%> <a href="<%=WebURL%>index.<%=Suffix%>">返回首页</a></p>
</asp:Content>
