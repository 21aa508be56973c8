<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.infoselect" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h2>发布信息：选择信息类别</h2>
<ul>
<% foreach (System.Data.DataRow r in dt.Rows) if (r["M_PID"].ToString() == "0") { %><li><a href="dis_post_step.<%=Suffix%>?mid=<%=r["M_ID"]%>"><%=r["M_CName"]%></a></li>
<% } %>
<li><a href="brandadd.<%=Suffix%>">品牌</a></li>
<li><a href="engageadd.<%=Suffix%>">招聘</a></li>
<li><a href="addnews.<%=Suffix%>">公司动态</a></li>
</ul>
</asp:Content>
