<%@ Page Language="C#" Inherits="GARTANO.openfile" AutoEventWireup="false" %>
