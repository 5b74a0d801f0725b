<%@ Page Language="C#" Inherits="GARTANO.UploadFrame" %>
<!DOCTYPE html>
<html>
<head>
	<title>Upload</title>
	<script type="text/javascript">
		var uploadType = "<%= UploadTypeParameter %>";
		var uploadInfo = <%= Newtonsoft.Json.JsonConvert.SerializeObject(FileUpload) %>;
		var objectVersion = <%= SerializedObjectVersion ?? "null" %>;
		var duplicateFiles = <%= SerializedduplicateFiles ?? "null" %>;
	</script>
</head>
<body>
	<form method="post" enctype="multipart/form-data">
		<input type="file" id="file" name="file" multiple="multiple" runat="server" />
		<input type="submit" value="Upload" />
	</form>
	<div id="errorText" runat="server"></div>
</body>
</html>
