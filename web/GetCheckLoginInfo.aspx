<%@ Page Language="C#" Inherits="talveTro.GetCheckLoginInfo" %>
