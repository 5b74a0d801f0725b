<%@ Page Language="C#" Inherits="GARTANO.login" %>
<!DOCTYPE html>
<html>
<head>
	<title>Log in</title>
</head>
<body>
	<form id="frmClose" runat="server">
		<asp:ScriptManager ID="ScriptManager" runat="server" EnablePageMethods="true" />
		<div id="error" style="<%= showError == "true" ? "" : "display:none" %>"><%= errorMessageAsHtmlEncoded %></div>
		<label>User name <input type="text" id="username" /></label>
		<label>Password <input type="password" id="password" /></label>
		<label>Vault <input type="text" id="vault" value="<%= targetVault %>" /></label>
		<button type="button" onclick="logIn()">Log in</button>
		<a href="resetpassword.aspx">Forgot password?</a>
	</form>
	<script type="text/javascript">
		var target = "<%= targetSiteAfterLogin %>";
		function send(method, path, body) {
			return fetch("REST/" + path, { method: method, credentials: "same-origin",
				headers: { "Content-Type": "application/json", "gartano-csrftoken": "<%= gartano_csrf_token %>" },
				body: JSON.stringify(body) }).then(function (r) { if (!r.ok) throw new Error(r.status); return r.json(); });
		}
		function logIn() {
			send("PUT", "session", { Username: username.value, Password: password.value }).then(function (vaults) {
				return send("PUT", "session/vault", { GUID: vault.value || vaults[0].GUID });
			}).then(function () { location.href = target; }, function (e) {
				error.textContent = e.message; error.style.display = "";
			});
		}
	</script>
</body>
</html>
