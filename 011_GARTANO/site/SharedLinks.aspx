<%@ Page Language="C#" Inherits="GARTANO.SharedLinks" %>
<!DOCTYPE html>
<html>
<head>
	<title><%: Title %></title>
</head>
<body>
	<div id="error"><%: ErrorMessage %></div>
	<h1 id="title"><%: ShareTitle %></h1>
<% if (canDownload) { %>
	<a id="download" href="<%: fileDowloadUrl %>">Download</a>
	<a id="info" href="<%: fileInfoUrl %>">Information</a>
<% } %>
</body>
</html>
