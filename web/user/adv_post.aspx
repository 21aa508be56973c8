<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.adv_post" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<script type="text/javascript">
function f(n, v) { var e = document.getElementsByName(n)[0]; if (e) e.value = v; }
function fill(c, t, n, a, s, d) { f(c, t); f("typename", n); f("AT_ID", a); f("AT_IDs", s); f("EndDate", d); }
function getsupplybuyproductname(t, n, a, s, d) { fill("supplyid", t, n, a, s, d); }
function getprocessproductname(t, n, a, s, d) { fill("processid", t, n, a, s, d); }
function getsurrogateproductname(t, n, a, s, d, r, g, area) { fill("surogateid", t, n, a, s, d); f("city", area); }
function getserverproductname(t, n, a, s, d) { fill("serverid", t, n, a, s, d); }
function getshowproductname(t, n, a, s, d) { fill("cooperateid", t, n, a, s, d); }
</script>
<% if (module > 0) { %>
<h2>修改信息：<%=title%></h2>
<form method="post">
<p>信息类型：<select name="items"><% foreach (string s in sItems.Split('&')) { %><option value="<%=s.Split('$')[0]%>"<%=s.Split('$')[0] == flag ? " selected=\"selected\"" : ""%>><%=s.Split('$')[1]%></option><% } %></select></p>
<p>标题：<input name="infotitle" value="<%=ptname%>" /></p>
<p>分类：<input name="typename" readonly="readonly" /> 分类编号：<input name="<%=new string[] { "", "supplyid", "processid", "surogateid", "serverid", "cooperateid" }[module]%>" /></p>
<table><%=filedinnerhtml%></table>
<% if (module == 1) { %>
<p>价格：<input name="txtsprice" value="<%=price%>" /> 单位：<input name="txtsunit" value="<%=unit%>" /> 最小起订量：<input name="txtssmallnum" value="<%=smallnum%>" /> 供货总量：<input name="txtscountnum" value="<%=sumnum%>" /></p>
<% } else if (module == 2) { %>
<p>价格：<input name="txtcprice" value="<%=price%>" /> 单位：<input name="txtcunit" value="<%=unit%>" /> 最小数量：<input name="txtcsmallnum" value="<%=smallnum%>" /> 总量：<input name="txtccountnum" value="<%=sumnum%>" /></p>
<p>在线支付：<input type="radio" name="rbcIsPayMent" value="1"<%=ispayment == "True" ? " checked=\"checked\"" : ""%> />是 <input type="radio" name="rbcIsPayMent" value="0"<%=ispayment == "True" ? "" : " checked=\"checked\""%> />否</p>
<% } else if (module == 3) { %>
<p>品牌：<input name="txtbrand" value="<%=beginname%>" /> 网址：<input name="pageurl" value="<%=txtUR%>" /></p>
<p>产品说明：<textarea name="txtproductdescription"><%=txtproductdescription%></textarea></p>
<p>支持：<textarea name="txtsupport"><%=txtsupport%></textarea> 要求：<textarea name="txtdemand"><%=txtdemand%></textarea></p>
<p>地区：<input name="city" value="<%=provincelist%>" /></p>
<% } else if (module == 5) { %>
<p>开始日期：<input name="bgdate" value="<%=bdate%>" /> 结束日期：<input name="egdate" value="<%=edate%>" /></p>
<p>地点：<input name="showaddress" value="<%=SHI_Place%>" /> 展馆：<input name="showchang" value="<%=SHI_Stadiums%>" /> 主办：<input name="danwei" value="<%=SHI_Sponsor%>" /> 承办：<input name="undertakepost" value="<%=SHI_Undertake%>" /> 协办：<input name="xieban" value="<%=SHI_Coorganizor%>" /> 支持：<input name="showsuoppt" value="<%=SHI_Sustain%>" /></p>
<p>周期：<input name="showzhouqi" value="<%=showdate%>" /> 网址：<input name="showhomepage" value="<%=homepage%>" /> 性质：<input name="showtype" value="<%=showtype%>" /></p>
<p>展位单价：<input name="showprice" value="<%=SHI_Unitprice%>" /> 面积单位：<input name="showareaunit" value="<%=SHI_Landmeasure%>" /> 最小面积：<input name="showunit" value="<%=SHI_Minration%>" /> 总面积：<input name="showarea" value="<%=SHI_TotalArea%>" /></p>
<% } %>
<p>内容：<textarea name="dralevia" cols="60" rows="8"><%=content%></textarea></p>
<p>有效期至：<input name="EndDate" /></p>
<p>主图编号：<input name="AT_ID" /> 其他图片编号：<input name="AT_IDs" /></p>
<p>联系人：<%=linkman%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=Email%> 公司：<%=UI_Name%></p>
<p><input type="submit" value="修改" /></p>
</form>
<% } %>
</asp:Content>
