<%@ Page Language="C#" Inherits="talveTro.GetValues" %>
