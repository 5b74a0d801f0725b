<%@ Page Language="C#" Inherits="GARTANO.WebServiceSSO" %>
<!DOCTYPE html>
<html>
<head>
	<title>Sign in</title>
</head>
<body>
	<asp:Literal ID="litError" runat="server" Visible="false" />
</body>
</html>
