<%@ Page Language="C#" Inherits="GARTANO.Default" MasterPageFile="~/GARTANOMaster.Master" %>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
	<div id="Default"></div>
</asp:Content>
