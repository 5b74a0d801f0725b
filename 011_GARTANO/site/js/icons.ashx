<%@ WebHandler Language="C#" Class="GARTANO.js.IconsJs" %>
