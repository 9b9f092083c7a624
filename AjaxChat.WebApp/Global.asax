<%@ Application Language="C#" Inherits="AjaxChat.WebApp.Global" %>
