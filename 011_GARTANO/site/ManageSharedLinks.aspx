<%@ Page Language="C#" Inherits="GARTANO.ManageSharedLinks" %>
<!DOCTYPE html>
<html>
<head>
	<title><%: Title %></title>
</head>
<body>
	<form id="form1" runat="server">
		<h1><%: ShareTitle %></h1>
		<table id="sharedLinks">
<% if (SharedLinks != null) foreach (var link in SharedLinks) {
	BriviNor.Structs.ExtendedObjectVersion details;
	ObjVersionsDetails.TryGetValue(link.ObjVer.Type + "-" + link.ObjVer.ID, out details); %>
			<tr data-accesskey="<%: link.AccessKey %>">
				<td><%: details != null ? details.Title : "" %></td>
				<td><a href="<%: currentUrl %>SharedLinks.aspx?accesskey=<%: link.AccessKey %>&amp;VaultGUID=<%: currentVault %>"><%: link.AccessKey %></a></td>
				<td><%: link.Description %></td>
				<td><%: link.ExpirationTime %></td>
			</tr>
<% } %>
		</table>
	</form>
</body>
</html>
