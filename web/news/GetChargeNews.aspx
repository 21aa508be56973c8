<%@ Page Language="C#" Inherits="talveTro.news.GetChargeNews" %>
