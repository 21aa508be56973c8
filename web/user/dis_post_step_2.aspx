<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.dis_post_step_2" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<% if (module > 0) { %>
<h2>发布<%=InfoName%>：第二步</h2>
<form method="post">
<p>标题：<%=InfoTitle%></p>
<table><%=fieldinnerhtml%></table>
<% if (module == 1) { %>
<p>价格：<input name="txtsprice" /> 单位：<input name="txtsunit" /> 最小起订量：<input name="txtssmallnum" /> 供货总量：<input name="txtscountnum" /></p>
<p>在线支付：<input type="radio" name="rbIsPayMent" value="1" />是 <input type="radio" name="rbIsPayMent" value="0" checked="checked" />否</p>
<% } else if (module == 2) { %>
<p>价格：<input name="txtcprice" /> 单位：<input name="txtcunit" /> 最小数量：<input name="txtcsmallnum" /> 总量：<input name="txtccountnum" /></p>
<% } else if (module == 3) { %>
<p>品牌：<input name="txtbrand" /> 网址：<input name="pageurl" /></p>
<p>产品说明：<textarea name="txtproductdescription"></textarea></p>
<p>支持：<textarea name="txtsupport"></textarea> 要求：<textarea name="txtdemand"></textarea></p>
<p>地区：<% foreach (System.Data.DataRow r in provincedt.Rows) { %><input type="checkbox" name="ckarea" value="<%=r["Province_Name"]%>" /><%=r["Province_Name"]%> <% } %></p>
<% } else if (module == 5) { %>
<p>开始日期：<input name="bgdate" /> 结束日期：<input name="egdate" /></p>
<p>地点：<input name="showaddress" /> 展馆：<input name="showchang" /> 主办：<input name="danwei" /> 承办：<input name="undertakepost" /> 协办：<input name="xieban" /> 支持：<input name="showsuoppt" /></p>
<p>周期：<input name="showzhouqi" /> 网址：<input name="showhomepage" /> 性质：<input name="showtype" /></p>
<p>展位单价：<input name="showprice" /> 面积单位：<input name="showareaunit" /> 最小面积：<input name="showunit" /> 总面积：<input name="showarea" /></p>
<% } %>
<p>内容：<textarea name="dralevia" cols="60" rows="8"></textarea></p>
<p>有效期至：<input name="EndDate" /></p>
<p>主图编号：<input name="At_ID" /> 其他图片编号：<input name="AT_IDs" /></p>
<p>联系人：<%=linkman%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=Email%> 公司：<%=UI_Name%></p>
<p><input type="submit" value="发布" /></p>
</form>
<% } %>
</asp:Content>
