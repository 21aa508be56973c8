<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.shop.certificateinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<p><img src="<%=imgurl%>" alt="" /></p>
</asp:Content>
