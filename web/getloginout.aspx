<%@ Page Language="C#" Inherits="talveTro.getloginout" %>
