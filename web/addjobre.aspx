<%@ Page Language="C#" Inherits="talveTro.addjobre" %>
