<%@ Page Language="C#" Inherits="GARTANO.RedirectLogin" %>
<!DOCTYPE html>
<html>
<head>
	<meta http-equiv="refresh" content="0; url=login.aspx?<%= redirectURLWithUriEncodedValue %>" />
</head>
<body>
	<form id="form1" runat="server">
		<a href="login.aspx?<%= redirectURLWithUriEncodedValue %>">Log in</a>
	</form>
</body>
</html>
