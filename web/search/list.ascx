<%@ Control Language="C#" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">public string flag = ""; public DataTable dt; public int count;</script>
<% draleviaFactory.BasePage p = (draleviaFactory.BasePage)Page; string[] m = null;
switch (flag) {
case "offer": m = new[] { "uv_Supply_UserInfo_City_Province", "SD_ID", "SD_Title", "sell.aspx?flag=offer&infoid=", "SD_ID", "PT" }; break;
case "machining": m = new[] { "uv_Demand_UserInfo_City_Province", "SD_ID", "SD_Title", "sell.aspx?flag=machining&infoid=", "SD_ID", "MT" }; break;
case "investment": m = new[] { "Uv_BusinessListInfo", "IBI_ID", "IBI_Title", "sell.aspx?flag=investment&infoid=", "IBI_ID", "IT" }; break;
case "service": m = new[] { "uv_Surrogateinfo", "S_ID", "S_Title", "sell.aspx?flag=service&infoid=", "S_ID", "ST" }; break;
case "exhibition": m = new[] { "uv_i_Show_UserInfo", "SHI_ID", "SHI_Title", "../exhibition/info.aspx?infoid=", "SHI_ID", "SHT" }; break;
case "brand": m = new[] { "uv_barnd", "B_ID", "B_Type", "../shop/brandinfo.aspx?b_id=", "B_ID", "PT" }; break;
case "company": m = new[] { "uv_userinfo", "U_ID", "UI_Name", "../shop/index.aspx?u_name=", "U_Name", "UT" }; break;
case "news": m = new[] { "uv_n_NewsInfo", "NS_ID", "NS_NewsName", "../news/content.aspx?ns_id=", "NS_ID", "NT", "NS_AddTime" }; break;
}
if (m == null || p.strPageSeachWhere == "") { %><p>请选择搜索的类别。</p><% return; } if (p.BPageSize == 0) p.BPageSize = 20; bool cmp = flag != "company" && flag != "news"; %>
<form method="get" action=""><input type="hidden" name="flag" value="<%=flag%>" />
关键字 <input name="keyword" value="<%:Request.QueryString["keyword"]%>" />
地区 <select name="provinceid"><option value="0">全部</option><% foreach (DataRow r in draleviaCommon.Function.GetDataTable("", " order by Province_ID", "b_Province").Rows) { %><option value="<%=r["Province_ID"]%>"><%=r["Province_Name"]%></option><% } %></select>
发布时间 <select name="date"><option value="0">全部</option><option value="1">今天</option><option value="3">3天内</option><option value="7">7天内</option><option value="15">15天内</option><option value="30">30天内</option></select>
<input type="submit" value="搜索" /></form>
<p>分类：<% foreach (DataRow r in dt.Rows) { %><a href="?flag=<%=flag%>&pt_id=<%=r[m[5] + "_ID"]%>"><%=r[m[5] == "UT" ? "UT_Type" : m[5] + "_Name"]%></a> <% } %></p>
<form method="get" action="compare.aspx"><input type="hidden" name="flag" value="<%=flag%>" />
<table>
<% DataTable list = draleviaCommon.Function.GetPages(p.BPageSize, p.BPageIndex, p.strPageSeachWhere, "", m[0], "*", m[1]);
foreach (DataRow r in list.Rows) { %>
<tr><td><% if (cmp) { %><input type="checkbox" name="id" value="<%=r[m[1]]%>" /><% } %></td><td><a href="<%=m[3]%><%=HttpUtility.UrlEncode(r[m[4]].ToString())%>"><%=r[m[2]]%></a></td><td><%=r[m.Length > 6 ? m[6] : "UI_Name"]%></td></tr>
<% } if (list.Rows.Count == 0) { %><tr><td colspan="3">没有找到相关信息。</td></tr><% } %>
</table>
<% if (cmp) { %><input type="submit" value="对比" /><% } %></form>
<% p.Count = count; p.listpage(p.BPageIndex, p.BPageURL); %><p><%=p.pagelist%></p>
