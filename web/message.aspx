<%@ Page Language="C#" Inherits="talveTro.addMessage" %>
