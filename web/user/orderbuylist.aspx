<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.orderbuylist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>我买的</h1>
<form method="post" action="orderbuylist.<%=Suffix%>">
<p>最近 <input name="txtTime" /> 天 状态 <input name="txtType" /> <input type="submit" value="查询" /></p>
</form>
<table>
<tr><th>订单号</th><th>商品</th><th>单价</th><th>数量</th><th>金额</th><th>状态</th><th>下单时间</th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><a href="orderbuyinfo.<%=Suffix%>?OF_ID=<%=r["OF_ID"]%>"><%=r["OF_Code"]%></a></td><td><%=r["SD_Title"]%></td><td><%=r["OF_Price"]%></td><td><%=r["OF_Number"]%></td><td><%=r["OF_Money"]%></td><td><%=r["OF_Type"]%></td><td><%=r["OF_BeginTime"]%></td></tr>
<% } %>
</table>
<p><%=pagelist%></p>
</asp:Content>
