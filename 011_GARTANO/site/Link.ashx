<%@ WebHandler Language="C#" Class="GARTANO.Link" %>
