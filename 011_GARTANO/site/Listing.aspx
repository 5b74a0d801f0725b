<%@ Page Language="C#" Inherits="GARTANO.Listing" MasterPageFile="~/GARTANOMaster.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
	<div id="Listing"></div>
</asp:Content>
