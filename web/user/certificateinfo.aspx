<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.certificateinfo" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>证书名称：<input name="txtname" value="<%=name%>" /> 发证机构：<input name="txtorgan" value="<%=organ%>" /> 证书类型：<input name="txttype" value="<%=mce == null ? 1 : mce.CE_Type%>" /></p>
<p>生效日期：<input name="txtbegin" value="<%=begin%>" /> 有效期至：<input name="txtupto" value="<%=upto%>" /> 添加时间：<%=addtime%></p>
<p><% if (At_ID != "") { %><img src="<%=WebURL + At_ID%>" alt="" /><% } %> 主图编号：<input name="AT_ID" /> 其他图片编号：<input name="A_ID" /></p>
<p>审核：<%=A_IsAudited%> <%=shenhe%> <%=tuijian%></p>
<p><input type="submit" value="修改" /></p>
</form>
</asp:Content>
