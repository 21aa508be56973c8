<%@ Page Language="C#" Inherits="fenvatia_index" %>
<html>
<head><title>后台管理</title></head>
<body>
<p>欢迎您，<%=Session["A_Name"]%> <a href="outlogin.aspx">退出</a></p>
<ul>
<li><a href="Define/BBS.aspx">论坛整合设置</a></li>
<li><a href="advertising/AdPtList.aspx">广告管理</a> <a href="advertising/AdPlaceTypeList.aspx">广告位类别</a> <a href="advertising/AdPlaceList.aspx">广告位</a> <a href="advertising/AdList.aspx">广告条</a></li>
<li><a href="Supply/list.aspx">供求信息管理</a></li>
<li><a href="Demand/list.aspx">加工信息管理</a> <a href="Demand/MachiningTypeList.aspx">加工类别管理</a></li>
<li><a href="BrandManage/BranList.aspx">品牌管理</a></li>
<li><a href="ShowInfoManage/ShowInfoList.aspx">展会信息</a> <a href="ShowInfoManage/ShowTypeList.aspx">展会类别</a></li>
<li><a href="Surrogate/ServiceList.aspx">服务信息</a> <a href="Surrogate/ServiceTypeList.aspx">服务类别</a></li>
<li><a href="InviteBusinessman/InfoList.aspx">招商代理信息</a> <a href="InviteBusinessman/TypeList.aspx">招商代理类别</a></li>
<li><a href="engaggeinfo/list.aspx">招聘信息</a></li>
<li><a href="HtmlPageManage/Default.aspx">生成静态页</a></li>
<li><a href="ModuleManage/ModuleList.aspx">模块管理</a></li>
<li><a href="SEO/Default.aspx">SEO设置</a></li>
<li><a href="basic/FinanceList.aspx">财务信息</a> <a href="basic/FinanceType.aspx">财务类别</a> <a href="basic/PayMathod.aspx">支付方式</a></li>
<li><a href="FinanceManage/InvoiceList.aspx">发票信息</a> <a href="FinanceManage/RemitList.aspx">汇款确认信息</a></li>
<li><a href="basic/UserGradePopedom.aspx?UG_ID=1">会员等级权限</a></li>
</ul>
</body>
</html>
