<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.paymathod" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>充值方式</h1>
<% if (DT != null) foreach (System.Data.DataRow r in DT.Rows) { %>
<h2><%=r["PM_Name"]%></h2>
<div><%=r["PM_Remark"]%></div>
<% } %>
<p><%=pagelist%></p>
<p><a href="remit.<%=Suffix%>">汇款后请填写汇款确认</a></p>
</asp:Content>
