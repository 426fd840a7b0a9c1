<%@ WebHandler Language="C#" Class="Microsoft.CloudSaver.Web.Language" %>
