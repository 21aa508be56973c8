<%@ Page Language="C#" Inherits="talveTro.GetFavorite" %>
