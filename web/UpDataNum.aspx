<%@ Page Language="C#" Inherits="talveTro.UpDataNum" %>
