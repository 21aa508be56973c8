<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.keywordjoinnow" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>我正参与的竞价</h1>
<p><%=NoData%></p>
<table>
<tr><th>关键字</th><th>竞价期</th><th>起价（<%=moneytype%>）</th><th>结束时间</th><th>出价次数</th><th>我的最高出价</th></tr>
<% foreach (System.Data.DataRow r in DT.Rows) { %>
<tr><td><%=r["KI_Name"]%></td><td><a href="../keyword/info.<%=Suffix%>?ktid=<%=r["KT_ID"]%>"><%=r["KT_Title"]%></a></td><td><%=GetMoney(r["KT_BasePrice"].ToString())%></td><td><%=GetTime(r["KT_EndTime"].ToString())%></td><td><%=r["UT_Counts"]%></td><td><%=GetMoney(r["UT_Money"].ToString())%></td></tr>
<% } %>
</table>
</asp:Content>
