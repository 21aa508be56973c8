<%@ Control Language="C#" %>
<script runat="server">public string ns_id = "", name = "";</script>
<form method="get" action="GetNewsDiscuss.aspx">
<input type="hidden" name="ns_id" value="<%:ns_id%>" />
<p>用户名 <input name="U_Name" value="<%=name%>" /></p>
<p><textarea name="ND_Content" rows="5" cols="60"></textarea></p>
<p>验证码 <input name="txtCode" size="4" /> <img src="../getkey.aspx" alt="验证码" /> <input type="submit" value="发表评论" /></p>
</form>
