<%@ Page Language="C#" Inherits="GARTANO.PluginAuthentication" %>
<!DOCTYPE html>
<html>
<head>
	<title>Sign in</title>
</head>
<body>
	<div id="authentication"></div>
</body>
</html>
