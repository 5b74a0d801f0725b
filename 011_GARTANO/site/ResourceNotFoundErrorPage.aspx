<%@ Page Language="C#" Inherits="GARTANO.ResourceNotFoundErrorPage" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
	<title>Not found</title>
</head>
<body>
	<div id="errorDiv" runat="server">The resource was not found.</div>
</body>
</html>
