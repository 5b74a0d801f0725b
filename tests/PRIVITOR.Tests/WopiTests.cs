using System.IO;
using Xunit;

namespace PRIVITOR.Tests
{
	public class WopiTests
	{
		[Fact]
		public void DiscoveryIsReadFromTheFileTheSettingNames()
		{
			string discovery = Path.Combine( Path.GetTempPath(), "privitor-wopi-discovery.xml" );
			File.WriteAllText( discovery, "<wopi-discovery><net-zone name=\"external-https\">" +
				"<app name=\"Word\" favIconUrl=\"https://office.example/word.ico\">" +
				"<action name=\"edit\" ext=\"docx\" urlsrc=\"https://office.example/we/wordeditorframe.aspx?\" />" +
				"<action name=\"view\" ext=\"docx\" urlsrc=\"https://office.example/wv/wordviewerframe.aspx?\" />" +
				"</app></net-zone></wopi-discovery>" );
			var admin = SessionTests.LoggedIn( "admin" );
			admin.Send( "PUT", "/structure/setconfigurations", "{\"SaveValue\":\"vault\",\"Guid\":\"" + SessionTests.Vault + "\",\"VaultLevel\":" +
				"{\"EnableVaultAccess\":true,\"WOPIEnabled\":true,\"WOPIDiscoveryURI\":\"" + new System.Uri( discovery ).AbsoluteUri + "\"}}" );
			Assert.True( 200 == admin.Status, admin.Body );

			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/vault/wopidiscovery" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"docx-EDIT\":\"https://office.example/we/wordeditorframe.aspx?\"", host.Body );
			Assert.Contains( "\"docx-VIEW\":\"https://office.example/wv/wordviewerframe.aspx?\"", host.Body );
		}
	}
}
