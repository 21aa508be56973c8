<%@ Control Language="C#" Inherits="fenvatia_UserControl_page" %>
<asp:Label ID="lbinfo" runat="server" />
<asp:Button ID="btnfirst" runat="server" Text="首页" CommandName="first" OnCommand="Go" />
<asp:Button ID="btnprev" runat="server" Text="上一页" CommandName="prev" OnCommand="Go" />
<asp:Button ID="btnnext" runat="server" Text="下一页" CommandName="next" OnCommand="Go" />
<asp:Button ID="btnlast" runat="server" Text="尾页" CommandName="last" OnCommand="Go" />
