<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.brandupdate" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>品牌名称：<input name="txtname" value="<%=type%>" /></p>
<p>分类：<%=ptname%> 分类编号：<input name="supplyid" value="<%=ptid%>" /></p>
<p>说明：<textarea name="txtsm" cols="60" rows="8"><%=remark%></textarea></p>
<p>主图编号：<input name="AT_ID" value="<%=At_ID%>" /> 其他图片编号：<input name="A_ID" value="<%=At_IDs%>" /></p>
<p>发布时间：<%=time%></p>
<p><input type="submit" value="修改" /></p>
</form>
</asp:Content>
