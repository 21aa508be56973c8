<%@ Page Language="C#" Inherits="fenvatia_index" %>
<html>
<head><title>后台管理</title></head>
<body>
<p>欢迎您，<%=Session["A_Name"]%> <a href="outlogin.aspx">退出</a></p>
<ul>
<li><a href="Define/BBS.aspx">论坛整合设置</a></li>
<li><a href="HtmlPageManage/Default.aspx">生成静态页</a></li>
<li><a href="ModuleManage/ModuleList.aspx">模块管理</a></li>
<li><a href="SEO/Default.aspx">SEO设置</a></li>
<li><a href="basic/FinanceList.aspx">财务信息</a> <a href="basic/FinanceType.aspx">财务类别</a> <a href="basic/PayMathod.aspx">支付方式</a></li>
<li><a href="FinanceManage/InvoiceList.aspx">发票信息</a> <a href="FinanceManage/RemitList.aspx">汇款确认信息</a></li>
<li><a href="basic/UserGradePopedom.aspx?UG_ID=1">会员等级权限</a></li>
</ul>
</body>
</html>
