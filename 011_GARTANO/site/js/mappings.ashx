<%@ WebHandler Language="C#" Class="GARTANO.js.MappingsJs" %>
