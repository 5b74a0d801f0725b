<%@ Application Inherits="GARTANO.Global" %>
