using Xunit;

namespace PRIVITOR.Tests
{
	public class RepositoryTests
	{
		[Fact]
		public void LogsInToTheExternalRepositoryAndOut()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/repositories" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "Shared folder", host.Body );
			host.Send( "POST", "/repositories/folder/session", "{\"Username\":\"alice\",\"Password\":\"wrong\"}" );
			Assert.Equal( 403, host.Status );
			host.Send( "POST", "/repositories/folder/session", "{\"Username\":\"alice\",\"Password\":\"folder\"}" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"folder\"", host.Body );
			host.Send( "DELETE", "/repositories/folder/session" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", "/repositories" );
			Assert.Contains( "\"RepositoryAuthenticationStatus\":null", host.Body );
		}
	}
}
