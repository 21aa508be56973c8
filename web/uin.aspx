<%@ Page Language="C#" Inherits="talveTro.getUserName" %>
