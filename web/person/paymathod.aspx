<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.paymathod" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>充值方式详细</h1>
<table>
<% if (DT != null) foreach (DataRow r in DT.Rows) { %>
<tr><th><%=r["PM_Name"]%></th><td><%=r["PM_Remark"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
<p><a href="remit.<%=Suffix%>">汇款后填写汇款确认</a></p>
</asp:Content>
