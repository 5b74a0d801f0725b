<%@ Page Language="C#" Inherits="GARTANO.NewPassword" %>
<!DOCTYPE html>
<html>
<head>
	<title>New password</title>
</head>
<body>
	<form id="formNewPassword" runat="server">
		<asp:Table ID="tblNewPassword" runat="server">
			<asp:TableRow ID="mfilesLogo" runat="server"><asp:TableCell /></asp:TableRow>
			<asp:TableRow ID="newPasswordTitle" runat="server"><asp:TableCell><h1><asp:Literal ID="litTitle" runat="server" /></h1></asp:TableCell></asp:TableRow>
			<asp:TableRow ID="rowInstructions" runat="server"><asp:TableCell><asp:Literal ID="litInstructions" runat="server" /></asp:TableCell></asp:TableRow>
			<asp:TableRow ID="rowNewPassword" runat="server">
				<asp:TableCell><asp:Label ID="lblNewPassword" runat="server" AssociatedControlID="txtNewPassword" /></asp:TableCell>
				<asp:TableCell><asp:TextBox ID="txtNewPassword" runat="server" TextMode="Password" /></asp:TableCell>
			</asp:TableRow>
			<asp:TableRow ID="rowConfirmPassword" runat="server">
				<asp:TableCell><asp:Label ID="lblConfirmPassword" runat="server" AssociatedControlID="txtConfirmPassword" /></asp:TableCell>
				<asp:TableCell><asp:TextBox ID="txtConfirmPassword" runat="server" TextMode="Password" /></asp:TableCell>
			</asp:TableRow>
			<asp:TableRow ID="reset" runat="server"><asp:TableCell><asp:Button ID="btnNewPassword" runat="server" OnClick="NewPassword_Click" /></asp:TableCell></asp:TableRow>
		</asp:Table>
		<div id="error"><asp:Literal ID="litError" runat="server" /></div>
	</form>
</body>
</html>
