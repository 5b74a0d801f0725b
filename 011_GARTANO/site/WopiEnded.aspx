<%@ Page Language="C#" Inherits="GARTANO.WopiEnded" %>
<!DOCTYPE html>
<html>
<head>
	<title><%: WopiTitle() %></title>
</head>
<body>
	<div id="ended"><%: Title %></div>
</body>
</html>
