<%-- Nothing is rendered when the page suppresses its content: Mono would still send the content's length. --%><%@ Page Language="C#" Inherits="GARTANO.WopiHost" %><% if (!Response.SuppressContent) { %>
<!DOCTYPE html>
<html>
<head>
	<title><%: Title %></title>
	<link rel="shortcut icon" href="<%: FavIcon %>" />
</head>
<body>
	<form id="office_form" name="office_form" target="office_frame" action="<%: ActionURL() %>" method="post">
		<input name="access_token" value="<%: AccessToken() %>" type="hidden" />
		<input name="access_token_ttl" value="<%: AccessTokenTTL() %>" type="hidden" />
	</form>
	<iframe id="office_frame" name="office_frame" title="Office Online" allowfullscreen="true"></iframe>
	<script type="text/javascript">document.getElementById("office_form").submit();</script>
</body>
</html>
<% } %>