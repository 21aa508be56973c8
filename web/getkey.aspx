<%@ Page Language="C#" Inherits="talveTro.getkey" %>
