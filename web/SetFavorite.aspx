<%@ Page Language="C#" Inherits="talveTro.SetFavorite" %>
