<%@ Page Language="C#" Inherits="GARTANO.ManageListing" MasterPageFile="~/GARTANOMaster.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
	<div id="ManageListing"></div>
</asp:Content>
