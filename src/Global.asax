<%@ Application Inherits="galdevio.Global" Language="C#" %>
