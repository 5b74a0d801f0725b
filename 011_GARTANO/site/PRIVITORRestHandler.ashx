<%@ WebHandler Language="C#" Class="GARTANO.PRIVITORRestHandler" %>
