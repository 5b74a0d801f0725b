<%@ Page Language="C#" Inherits="GARTANO.CustomNavigator" MasterPageFile="~/GARTANOMaster.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
	<div id="CustomNavigator"></div>
</asp:Content>
