<%@ Page Language="C#" Inherits="GARTANO.ResetPassword" %>
<!DOCTYPE html>
<html>
<head>
	<title>Reset password</title>
</head>
<body>
	<form id="formResetPassword" runat="server">
		<asp:Table ID="tblResetPassword" runat="server">
			<asp:TableRow ID="cyvirelLogo" runat="server"><asp:TableCell /></asp:TableRow>
			<asp:TableRow ID="forgotPasswordTitle" runat="server">
				<asp:TableCell><h1><asp:Literal ID="litTitle" runat="server" /></h1><p><asp:Literal ID="litInstructions" runat="server" /></p></asp:TableCell>
			</asp:TableRow>
			<asp:TableRow ID="rowUsername" runat="server">
				<asp:TableCell><asp:Label ID="lblUsername" runat="server" AssociatedControlID="txtUsername" /></asp:TableCell>
				<asp:TableCell><asp:TextBox ID="txtUsername" runat="server" /><asp:Literal ID="litEnteredUsername" runat="server" /></asp:TableCell>
			</asp:TableRow>
			<asp:TableRow ID="rowOr" runat="server"><asp:TableCell><asp:Literal ID="litOr" runat="server" /></asp:TableCell></asp:TableRow>
			<asp:TableRow ID="rowEmail" runat="server">
				<asp:TableCell><asp:Label ID="lblEmailAddress" runat="server" AssociatedControlID="txtEmailAddress" /></asp:TableCell>
				<asp:TableCell><asp:TextBox ID="txtEmailAddress" runat="server" /><asp:Literal ID="litEnteredEmailAddress" runat="server" /></asp:TableCell>
			</asp:TableRow>
			<asp:TableRow ID="resetbutton" runat="server">
				<asp:TableCell><asp:Button ID="btnResetPassword" runat="server" OnClick="ResetPassword_Click" /></asp:TableCell>
			</asp:TableRow>
			<asp:TableRow ID="rowRequestSent" runat="server"><asp:TableCell><asp:Literal ID="litRequestSent2" runat="server" /></asp:TableCell></asp:TableRow>
		</asp:Table>
		<div id="error"><asp:Literal ID="litError" runat="server" /></div>
	</form>
</body>
</html>
