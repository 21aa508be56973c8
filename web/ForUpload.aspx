<%@ Page Language="C#" Inherits="talveTro.ForUpload" %>
