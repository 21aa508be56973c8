<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.userkeywordinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>成功的竞价</h1>
<form method="post" action="userkeywordinfo.<%=Suffix%>">
<p>从 <input name="begintime" /> 到 <input name="endtime" /> <input type="submit" value="查看" /></p>
</form>
<p><%=KeywordInfo%></p>
<p><%=NoData%></p>
<table>
<tr><th>关键字</th><th>竞价期</th><th>结束时间</th><th>出价人数</th><th>成交价（<%=moneytype%>）</th></tr>
<% foreach (System.Data.DataRow r in UT.Rows) { %>
<tr><td><%=r["KI_Name"]%></td><td><a href="../keyword/info.<%=Suffix%>?ktid=<%=r["KT_ID"]%>"><%=r["KT_Title"]%></a></td><td><%=r["KT_EndTime"]%></td><td><%=r["BidNumber"]%></td><td><%=r["KT_EndPrice"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
