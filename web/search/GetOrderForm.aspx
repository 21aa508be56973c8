<%@ Page Language="C#" Inherits="talveTro.search.GetOrderForm" %>
