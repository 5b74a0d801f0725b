<%@ Page Language="C#" Inherits="GARTANO.Report" %>
<%@ Register Assembly="Microsoft.Reporting" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<!DOCTYPE html>
<html>
<head>
	<title>Report</title>
</head>
<body>
	<form id="form1" runat="server">
		<asp:ScriptManager ID="ScriptManager1" runat="server" />
		<div id="error" runat="server"></div>
		<rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%" Height="100%" />
	</form>
</body>
</html>
