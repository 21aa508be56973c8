<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.certificatelist" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2><%=pagetitle%></h2>
<form method="post">
<p>证书类型：<input name="txttype" /> <input type="submit" value="查询" /></p>
<table>
<tr><th></th><th>证书名称</th><th>发证机构</th><th>有效期至</th><th>公开</th><th>审核</th><th></th></tr>
<% if (dt != null) foreach (System.Data.DataRow r in dt.Rows) { %>
<tr><td><input type="checkbox" name="sd_id" value="<%=r["CE_ID"]%>" /></td><td><%=r["CE_Name"]%></td><td><%=r["CE_Organ"]%></td><td><%=r["CE_Upto"]%></td><td><%=r["CE_Isopen"]%></td><td><%=r["A_IsAudited"]%> <%=r["A_Reason"]%></td><td><a href="certificateinfo.<%=Suffix%>?ce_id=<%=r["CE_ID"]%>">修改</a></td></tr>
<% } %>
</table>
<p><button type="submit" name="isDelete" value="Delete">删除</button> <button type="submit" name="isSetPause" value="notopen">不公开</button> <button type="submit" name="isSetPause" value="open">公开</button></p>
</form>
<p><%=pagelist%></p>
</asp:Content>
