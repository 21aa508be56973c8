<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.person.index" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>控制面板</h1>
<p><img src="<%=imgurl%>" alt="<%=username%>" /> 欢迎您，<%=username%>（注册时间：<%=starttime%>） <%=bbs%></p>
<p>未读留言：<a href="receivemessagelist.<%=Suffix%>?nosee=0"><%=messagecount%></a> 条；职位申请：<a href="resumesend.<%=Suffix%>"><%=resumecounts%></a> 份，其中已处理 <%=resumecount%> 份</p>
<p>现金余额：<%=cash%> 元；<%=WI_WebMoney%>：<%=dummymoney%></p>
<p>注册奖励 <%=WI_UserHortation%>，登录奖励 <%=WI_LoginHortation%>，发布信息 <%=WI_AddInfo%>，刷新信息 <%=WI_RefurbishInfo%> <%=WI_WebMoney%></p>
<ul>
<li><a href="individuallist.<%=Suffix%>">个人信息</a> <a href="individualinfo.<%=Suffix%>">修改个人信息</a> <a href="edituserpassword.<%=Suffix%>">修改密码</a></li>
<li><a href="receivemessagelist.<%=Suffix%>">收到的留言</a> <a href="receiveoffermessagelist.<%=Suffix%>">收到的商业信息留言</a> <a href="sendmessagelist.<%=Suffix%>">发出的留言</a> <a href="postadministratormessage.<%=Suffix%>">给管理员留言</a></li>
<li><a href="<%=WebURL%>user/resume.<%=Suffix%>">个人简历</a> <a href="resumesend.<%=Suffix%>">职位申请记录</a></li>
<li><a href="cashacount.<%=Suffix%>">现金帐号</a> <a href="inputmoney.<%=Suffix%>">充值明细</a> <a href="paymathod.<%=Suffix%>">充值方式</a> <a href="remit.<%=Suffix%>">汇款确认</a> <a href="invoice.<%=Suffix%>">申请发票</a> <a href="consumptioninfo.<%=Suffix%>">现金消费明细</a></li>
<li><a href="fictitiouacount.<%=Suffix%>">虚拟帐号</a> <a href="FictitiouConsumptionInfo.<%=Suffix%>">虚拟账户消费明细</a></li>
</ul>
</asp:Content>
