<%@ Page Language="C#" Inherits="GARTANO.SearchListing" MasterPageFile="~/GARTANOMaster.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
	<div id="SearchListing"></div>
</asp:Content>
