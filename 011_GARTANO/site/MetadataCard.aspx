<%@ Page Language="C#" Inherits="GARTANO.MetadataCard" MasterPageFile="~/GARTANOMaster.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
	<div id="MetadataCard"></div>
</asp:Content>
