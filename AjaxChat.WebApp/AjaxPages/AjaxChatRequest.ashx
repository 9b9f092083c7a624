<%@ WebHandler Language="C#" Class="AjaxChat.WebApp.AjaxPages.AjaxChatRequest" %>
