<%@ Application Inherits="Microsoft.CloudSaver.Web.Global" %>
