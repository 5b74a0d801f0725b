using Xunit;

namespace PRIVITOR.Tests
{
	public class ScimTests
	{
		[Fact]
		public void ProvisionsUserAndListsIt()
		{
			var host = SessionTests.LoggedIn( "admin" );
			host.Send( "POST", "/scim/Users", "{\"schemas\":[\"urn:ietf:params:scim:schemas:core:2.0:User\"],\"userName\":\"bob@example.com\",\"displayName\":\"Bob Example\",\"active\":true}" );
			Assert.True( 201 == host.Status || 200 == host.Status, host.Body );
			host.Send( "GET", "/scim/Users" );
			Assert.Contains( "bob", host.Body );
		}
	}
}
