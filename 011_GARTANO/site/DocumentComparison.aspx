<%@ Page Language="C#" Inherits="GARTANO.DocumentComparison" %>
<!DOCTYPE html>
<html>
<head>
	<title><%: Title %></title>
</head>
<body>
	<div id="error"><%: ExceptionMessage %></div>
	<iframe id="comparison" src="<%: DocumentComparisonURL %>"></iframe>
</body>
</html>
