<%@ Page Language="C#" Inherits="talveTro.GetSearchKey" %>
