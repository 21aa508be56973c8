<%@ Page Language="C#" Inherits="fenvatia_engaggeinfo_lookenage" %>
<html>
<head><title>招聘信息</title><script type="text/javascript" src="../js/admin.js"></script></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="A_ID" runat="server" /><input type="hidden" id="U_ID" runat="server" /><input type="hidden" id="Email" runat="server" />
职位 <asp:Label ID="lbEI_Job" runat="server" /> 岗位 <asp:Label ID="lbP_Name" runat="server" /><br />
部门 <asp:Label ID="lbEI_Branch" runat="server" /> 性质 <asp:Label ID="lbEI_Type" runat="server" /> 城市 <asp:Label ID="lbC_Name" runat="server" /><br />
要求 <asp:Label ID="lbEI_Request" runat="server" /><br />
薪水 <asp:Label ID="lbEI_Pay" runat="server" /> 学历 <asp:Label ID="lbEI_Eb" runat="server" /> 年龄 <asp:Label ID="lbEI_Age" runat="server" /> 性别 <asp:Label ID="lbEI_Sex" runat="server" /><br />
经验 <asp:Label ID="lbEI_Experience" runat="server" /> 国籍 <asp:Label ID="lbEI_Nationality" runat="server" /><br />
发布时间 <asp:Label ID="lbEI_AddDate" runat="server" /> 截止 <asp:Label ID="lbEI_EndDate" runat="server" /><br />
公司 <asp:Label ID="lbUI_Name" runat="server" /> 手机 <asp:Label ID="lbUI_Mobil" runat="server" /> 电话 <asp:Label ID="lbUI_LinkTelephone" runat="server" /> 传真 <asp:Label ID="lbUI_Fax" runat="server" /><br />
审核状态 <asp:Label ID="A_IsAudited" runat="server" /><br />
<asp:RadioButton ID="rbnoerror" runat="server" GroupName="err" Text="无错误" Checked="true" />
<asp:RadioButton ID="rbcommonerror" runat="server" GroupName="err" Text="一般错误" />
<asp:RadioButton ID="rbgravenesserror" runat="server" GroupName="err" Text="严重错误" /><br />
建议 <asp:TextBox ID="tbA_Advice" runat="server" TextMode="MultiLine" /><br />
原因 <asp:TextBox ID="tbA_Reason" runat="server" TextMode="MultiLine" /><br />
<asp:Button ID="Button2" runat="server" Text="审核通过" OnClick="Button2_Click" />
<asp:Button ID="Button1" runat="server" Text="审核不通过" OnClick="Button1_Click" />
<asp:Button ID="Button3" runat="server" Text="返回" OnClick="Button3_Click" />
</form>
</body>
</html>
