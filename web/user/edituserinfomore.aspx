<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="talveTro.user.edituserinfomore" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<h1>完善公司资料</h1>
<form method="post" action="edituserinfomore.<%=Suffix%>">
<p>公司名称 <input name="companyname" value="<%=companyname%>" /></p>
<p>经营模式 <select name="modetype"><option value=""></option><% foreach (System.Data.DataRow r in dt.Rows) { %><option<%= r["M_Name"].ToString() == eui.U_Mode ? " selected=\"selected\"" : "" %>><%=r["M_Name"]%></option><% } %></select></p>
<p>主营产品或服务 <% for (int i = 0; i < 24; i++) { string n = i == 0 ? "pt" : "pt" + i; %><input name="<%=n%>" value="<%=GetType().GetField(n).GetValue(this)%>" /> <% } %></p>
<p>成立年份 <input name="companynian" value="<%=companynian%>" /> 员工人数 <input name="renshu" value="<%=num%>" /></p>
<p>注册资本 <input name="money" value="<%=money%>" /> 币种 <input name="moneytype" value="<%=eui.U_MoneyType%>" /></p>
<p>经营地 省 <input name="provinceid" value="<%=eui.P_ID%>" /> 市 <input name="citytypeid" value="<%=eui.UC_ID%>" /> 区 <input name="areatypeid" value="<%=eui.AC_ID%>" /></p>
<p>经营地址 <input name="address" value="<%=address%>" /></p>
<p>公司简介<br /><textarea name="lbjianjie" rows="6" cols="60"><%=Synopsis%></textarea></p>
<p><input type="submit" value="保存" /></p>
</form>
</asp:Content>
