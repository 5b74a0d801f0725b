<%@ Page Language="C#" Inherits="GARTANO.ErrorPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<title>Error</title>
</head>
<body>
	<div id="messageDiv" runat="server">
		<div id="message" runat="server"></div>
	</div>
	<div id="errorDiv" runat="server"></div>
</body>
</html>
