<%@ Application Inherits="MVC_Basic.MvcApplication" Language="C#" %>
