<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.index" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>会员中心</h1>
<p><img src="<%=imgurl%>" alt="" /> 欢迎您，<%=username%>（<%=UserGrade%>）<% if (ui_name == "1") { %> <a href="edituserinfo.<%=Suffix%>">请完善公司资料</a><% } %></p>
<p>开通日期：<%=starttime%> 剩余天数：<%=days%> <a href="<%=shouye%>">我的商铺</a> <%=bbs%></p>
<p>现金账户余额：<%=cash%> <%=WI_WebMoney%>账户余额：<%=dummymoney%></p>
<p>发布信息共 <%=suminfo%> 条：供应 <%=supplycount%>，求购 <%=buycount%>，招商 <%=buinesscount%>，品牌 <%=barndcount%>，代理 <%=surrogatecount%>，展会 <%=showcount%></p>
<p>未读留言 <a href="receivemessagelist.<%=Suffix%>"><%=messagecount%></a> 条</p>
<p>注册奖励 <%=WI_UserHortation%> 登录奖励 <%=WI_LoginHortation%> 刷新信息 <%=WI_RefurbishInfo%> 发布信息 <%=WI_AddInfo%></p>
<ul>
<li>账户：<a href="registerinfo.<%=Suffix%>">注册信息</a> <a href="edituserinfo.<%=Suffix%>">联系资料</a> <a href="edituserinfomore.<%=Suffix%>">公司资料</a> <a href="edituserpassword.<%=Suffix%>">修改密码</a> <a href="individualinfo.<%=Suffix%>">个人信息</a> <a href="selectshoptemp.<%=Suffix%>">网店模板</a></li>
<li>订单：<a href="orderbuylist.<%=Suffix%>">我买的</a> <a href="orderbuythrulist.<%=Suffix%>">已完成的购买</a> <a href="ordersalelist.<%=Suffix%>">我卖的</a> <a href="ordersalethrulist.<%=Suffix%>">已完成的销售</a></li>
<li>留言：<a href="receivemessagelist.<%=Suffix%>">收到的留言</a> <a href="receiveoffermessagelist.<%=Suffix%>">商业信息留言</a> <a href="sendmessagelist.<%=Suffix%>">发出的留言</a> <a href="postadministratormessage.<%=Suffix%>">给管理员留言</a> <a href="favoritelist.<%=Suffix%>">收藏的商业信息</a> <a href="favoriteotherlist.<%=Suffix%>">其它收藏</a></li>
<li>财务：<a href="cashacount.<%=Suffix%>">现金账户</a> <a href="consumptioninfo.<%=Suffix%>">消费记录</a> <a href="FictitiouConsumptionInfo.<%=Suffix%>">虚拟账户消费明细</a> <a href="paymathod.<%=Suffix%>">充值方式</a> <a href="remit.<%=Suffix%>">汇款确认</a> <a href="invoice.<%=Suffix%>">申请发票</a></li>
<li>关键字竞价：<a href="searchkeyword.<%=Suffix%>">选词</a> <a href="keywordjoinnow.<%=Suffix%>">正在参与</a> <a href="userkeywordinfo.<%=Suffix%>">成功的竞价</a> <a href="keywordabortedinfo.<%=Suffix%>">失败的竞价</a></li>
<li>发布：<a href="infoselect.<%=Suffix%>">发布信息</a> <a href="addnews.<%=Suffix%>">发布公司新闻</a> <a href="loadimage.<%=Suffix%>">企业形象照</a> <a href="certificatelist.<%=Suffix%>">资质证书</a> <a href="favoriteallbusinesslist.<%=Suffix%>">收藏的全部商业信息</a></li>
<li>供应：<a href="supplylist.<%=Suffix%>">已通过</a> <a href="supplyisauditing.<%=Suffix%>">审核中</a> <a href="supplynotauditing.<%=Suffix%>">未通过</a> <a href="supplylistdated.<%=Suffix%>">已过期</a></li>
<li>求购：<a href="buylist.<%=Suffix%>">已通过</a> <a href="buylistisauditing.<%=Suffix%>">审核中</a> <a href="buylistnotauditing.<%=Suffix%>">未通过</a> <a href="buylistdated.<%=Suffix%>">已过期</a></li>
<li>招商：<a href="businesslist.<%=Suffix%>">已通过</a> <a href="businessisauditinglist.<%=Suffix%>">审核中</a> <a href="businessnotaudtiinglist.<%=Suffix%>">未通过</a> <a href="businessdated.<%=Suffix%>">已过期</a></li>
<li>服务：<a href="surrogatelist.<%=Suffix%>">已通过</a> <a href="surrogateisauditinglist.<%=Suffix%>">审核中</a> <a href="surrogatenotauditinglist.<%=Suffix%>">未通过</a> <a href="servicelistdated.<%=Suffix%>">已过期</a></li>
<li>展会：<a href="showlist.<%=Suffix%>">已通过</a> <a href="showisauditing.<%=Suffix%>">审核中</a> <a href="shownotauditing.<%=Suffix%>">未通过</a></li>
<li>品牌：<a href="brandadd.<%=Suffix%>">添加品牌</a> <a href="brandlist.<%=Suffix%>">已通过</a> <a href="barndisauditinglist.<%=Suffix%>">审核中</a></li>
<li>招聘：<a href="engageadd.<%=Suffix%>">发布招聘</a> <a href="engagelist.<%=Suffix%>">招聘信息</a> <a href="resume.<%=Suffix%>">个人简历</a> <a href="resumesend.<%=Suffix%>">职位申请记录</a></li>
</ul>
</asp:Content>
