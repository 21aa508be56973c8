<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.search.compare" %>
<%@ Import Namespace="System.Data" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>信息对比</h1>
<% string t = moduleflag == "investment" ? "IBI_Title" : moduleflag == "service" ? "S_Title" : moduleflag == "exhibition" ? "SHI_Title" : moduleflag == "brand" ? "B_Type" : "SD_Title"; %>
<table>
<% foreach (DataRow r in dt.Rows) { %>
<tr><th><%=r[t]%></th><td><%=dt.Columns.Contains("SD_Price") ? r["SD_Price"] + "/" + r["SD_Unit"] : ""%></td><td><%=r["UI_Name"]%></td></tr>
<% } %>
</table>
</asp:Content>
