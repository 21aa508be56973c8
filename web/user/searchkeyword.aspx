<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.searchkeyword" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>关键字竞价 选词</h1>
<form method="post" action="searchkeyword.<%=Suffix%>">
<p>关键字 <input name="keyword" /> <input type="submit" value="查找" /></p>
</form>
<table>
<tr><th>关键字</th><th>竞价期</th><th>开始</th><th>结束</th><th>起价（<%=moneytype%>）</th><th>搜索量</th></tr>
<% foreach (System.Data.DataRow r in DT.Rows) { parcent = ""; %>
<tr><td><%=r["KI_Name"]%></td><td><a href="../keyword/info.<%=Suffix%>?ktid=<%=r["KT_ID"]%>"><%=r["KT_Title"]%></a></td><td><%=r["KT_BeginTime"]%></td><td><%=r["KT_EndTime"]%></td><td><%=r["KT_BasePrice"]%></td><td><%=GetAlt(r["KI_SearchNum"].ToString())%></td></tr>
<% } %>
</table>
</asp:Content>
