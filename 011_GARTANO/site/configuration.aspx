<%@ Page Language="C#" Inherits="GARTANO.Configuration" %>
<%
	if (!LogicContext.IsLoggedOnToApplication)
		LogoutInvalidSession(false, false);
	IsSystemAdministrator = CheckForSystemAdministrator();
	IsVaultAdministrator = CheckForVaultAdministrator();
	if (!IsInSubnet() || (!IsSystemAdministrator && !IsVaultAdministrator))
		LogoutInvalidSession(true, false);
%>
<!DOCTYPE html>
<html>
<head>
	<title>Configuration</title>
	<script type="text/javascript">
		var gartano_csrf_token = "<%= gartano_csrf_token %>";
		var isSystemAdministrator = <%= IsSystemAdministrator ? "true" : "false" %>;
		var isVaultAdministrator = <%= IsVaultAdministrator ? "true" : "false" %>;
	</script>
</head>
<body>
	<h1>Configuration</h1>
	<div id="configuration"></div>
</body>
</html>
