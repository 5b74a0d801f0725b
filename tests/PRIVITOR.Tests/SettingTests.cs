using Xunit;

namespace PRIVITOR.Tests
{
	public class SettingTests
	{
		[Fact]
		public void VaultSettingsAreSavedAndRead()
		{
			var host = SessionTests.LoggedIn( "admin" );
			host.Send( "GET", "/structure/configuration" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"EnableVaultAccess\":true", host.Body );
			host.Send( "PUT", "/structure/setconfigurations", "{\"SaveValue\":\"vault\",\"Guid\":\"" + SessionTests.Vault + "\",\"VaultLevel\":{\"ExportViewMaxLimit\":77,\"EnableVaultAccess\":true}}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", "/vault/settings/" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"ExportViewMaxLimit\":\"77\"", host.Body );
		}
	}
}
