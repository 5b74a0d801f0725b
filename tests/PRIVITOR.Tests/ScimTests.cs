using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PRIVITOR.Tests
{
	public class ScimTests
	{
		[Fact]
		public void ProvisionsUserListsRenamesAndRemovesIt()
		{
			var host = SessionTests.LoggedIn( "admin" );
			host.Send( "POST", "/scim/Users", "{\"schemas\":[\"urn:ietf:params:scim:schemas:core:2.0:User\"],\"userName\":\"bob@example.com\",\"displayName\":\"Bob Example\",\"active\":true}" );
			Assert.True( 201 == host.Status || 200 == host.Status, host.Body );
			string user = "/scim/Users/" + JObject.Parse( host.Body )[ "id" ];
			host.Send( "GET", "/scim/Users" );
			Assert.Contains( "bob", host.Body );

			host.Send( "PATCH", user, "{\"schemas\":[\"urn:ietf:params:scim:api:messages:2.0:PatchOp\"],\"Operations\":[{\"op\":\"replace\",\"path\":\"userName\",\"value\":\"robert@example.com\"}]}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", user );
			Assert.Contains( "\"userName\":\"robert@example.com\"", host.Body );

			host.Send( "DELETE", user );
			Assert.True( 204 == host.Status, host.Body );
			host.Send( "GET", "/scim/Users" );
			Assert.DoesNotContain( "robert", host.Body );
		}

		[Fact]
		public void BearerTokenSignsInTheProvisioningClient()
		{
			// The vault of the site's host name, as the site settings map them.
			const string key = @"SOFTWARE\Motive\M-Files\23.1.0\Server\GARTANO";
			using( var settings = Registry.LocalMachine.CreateSubKey( key ) )
				settings.SetValue( "VaultDNSConfig", "127.0.0.1=" + SessionTests.Vault );
			try
			{
				var client = new RestHost { Authorization = "Bearer sample-scim-token" };
				client.Send( "GET", "/scim/Groups" );
				Assert.True( 200 == client.Status, client.Body );
				Assert.Contains( "Managers", client.Body );

				var intruder = new RestHost { Authorization = "Bearer guessed-token" };
				intruder.Send( "GET", "/scim/Groups" );
				Assert.NotEqual( 200, intruder.Status );
			}
			finally
			{
				using( var settings = Registry.LocalMachine.CreateSubKey( key ) )
					settings.DeleteValue( "VaultDNSConfig", false );
			}
		}
	}
}
