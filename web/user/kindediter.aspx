<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.kindediter" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<textarea name="dralevia" cols="80" rows="15"></textarea>
</asp:Content>
