<%-- Nothing is rendered when the page suppresses its content: Mono would still send the content's length. --%><%@ Page Language="C#" Inherits="GARTANO.WopiEnded" %><% if (!Response.SuppressContent) { %>
<!DOCTYPE html>
<html>
<head>
	<title><%: WopiTitle() %></title>
</head>
<body>
	<div id="ended"><%: Title %></div>
</body>
</html>
<% } %>