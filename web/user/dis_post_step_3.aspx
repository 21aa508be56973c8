<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.dis_post_step_3" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<%=strmsg%>
<p>您的求购信息（<%=supplycount%>）：</p>
<ul><% if (DT != null) foreach (System.Data.DataRow r in DT.Rows) { %><li><%=r["SD_Title"]%></li><% } %></ul>
</asp:Content>
