<%@ Page Language="C#" Inherits="talveTro.news.GetNewsDiscuss" %>
