<%@ Application Inherits="webSample1.Global" %>
