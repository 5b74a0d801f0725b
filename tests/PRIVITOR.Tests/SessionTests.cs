using Xunit;

namespace PRIVITOR.Tests
{
	public class SessionTests
	{
		public const string Vault = "{C9A1B4D2-5E6F-4A7B-8C9D-0E1F2A3B4C5D}";

		/// <summary>
		/// A browser session logged in to the sample vault of the server stand-in.
		/// </summary>
		public static RestHost LoggedIn( string user = "alice" )
		{
			var host = new RestHost();
			host.Send( "PUT", "/session", "{\"Username\":\"" + user + "\",\"Password\":\"" + user + "\"}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "PUT", "/session/vault", "{\"GUID\":\"" + Vault + "\"}" );
			Assert.True( 200 == host.Status, host.Body );
			return host;
		}

		[Fact]
		public void LogInListsTheVaultsAndOpensTheVault()
		{
			var host = new RestHost();
			host.Send( "PUT", "/session", "{\"Username\":\"alice\",\"Password\":\"alice\"}" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "Sample Vault", host.Body );
			host.Send( "PUT", "/session/vault", "{\"GUID\":\"" + Vault + "\"}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", "/session/vault" );
			Assert.Contains( Vault, host.Body );
			host.Send( "GET", "/session/username" );
			Assert.Equal( "\"Alice Example\"", host.Body );
		}

		[Fact]
		public void WrongPasswordIsRefusedAndCallsNeedASession()
		{
			var host = new RestHost();
			host.Send( "PUT", "/session", "{\"Username\":\"alice\",\"Password\":\"wrong\"}" );
			Assert.Equal( 403, host.Status );
			host.Send( "GET", "/session/username" );
			Assert.Equal( 403, host.Status );
			Assert.Contains( "\"Status\":403", host.Body );
		}
	}
}
