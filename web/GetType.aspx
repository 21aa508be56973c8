<%@ Page Language="C#" Inherits="talveTro.GetType" %>
