<%@ Page Language="C#" Inherits="GARTANO.WindowsLogin" %>
<!DOCTYPE html>
<html>
<head>
	<title>Log in</title>
</head>
<body>
	<form id="form2" runat="server">
		<asp:ScriptManager ID="ScriptManager2" runat="server" EnablePageMethods="true" />
		<div id="error" style="<%= showError == "true" ? "" : "display:none" %>"><%= errorMessageAsHtmlEncoded %></div>
		<div id="InvalidVaultError" runat="server"></div>
		<div id="vaults"><%= VaultListAsHtmlWithEncodedValue %></div>
		<a id="LinkToLoginPage" runat="server" href="login.aspx?redirectToLoginPage=true">Log in with another account</a>
	</form>
</body>
</html>
