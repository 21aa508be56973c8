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
<% if (datetype) { %><p>有效天数：<% foreach (int d in new int[] { 10, 30, 90, 180, 365 }) { %><input type="radio" name="rad" value="<%=d%>"<%= d == 30 ? " checked=\"checked\"" : "" %> /><%=d%>天 <% } %></p>
<% } else { %><p>有效期至：<input name="EndDate" /></p><% } %>
<p>主图：<span id="At_IDimg"></span><input type="hidden" name="At_ID" /> <input type="button" value="上传" onclick="upload('At_ID', 'one')" /> 其他图片：<span id="AT_IDsimg"></span><input type="hidden" name="AT_IDs" /> <input type="button" value="上传" onclick="upload('AT_IDs', 'two')" /></p>
<script type="text/javascript">
// fenvatia/UploadImage.aspx hands back "picture address,At_ID", "big,largest size in K", "err,picture types" or an error message
function upload(field, photo) {
    var w = window.open("<%=WebURL%>fenvatia/UploadImage.aspx?TabName=<%=TabName%>&photo=" + photo, "upload", "width=420,height=160");
    window.onmessage = function (e) {
        var a = String(e.data).split(","), f = document.getElementsByName(field)[0], s = document.getElementById(field + "img");
        if (e.source != w) return;
        if (a[0] == "big") alert("图片不能大于" + a[1] + "K");
        else if (a[0] == "err") alert("只能上传这些类型的图片：" + a[1]);
        else if (a.length != 2) alert(e.data);
        else { f.value = photo == "two" && f.value ? f.value + "," + a[1] : a[1]; s.innerHTML = (photo == "two" ? s.innerHTML : "") + "<img src=\"" + a[0] + "\" alt=\"\" />"; }
    };
}
</script>
<p>联系人：<%=linkman%> 电话：<%=tephone%> 传真：<%=fax%> 邮箱：<%=Email%> 公司：<%=UI_Name%></p>
<p><input type="submit" value="发布" /></p>
</form>
<% } %>
</asp:Content>
