using Xunit;

namespace PRIVITOR.Tests
{
	public class ViewTests
	{
		[Fact]
		public void ViewContentsByPathAndItsLevels()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/views/items" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "All documents", host.Body );
			host.Send( "GET", "/views/V101/items" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"Title\":\"Welcome\"", host.Body );
			host.Send( "GET", "/views/V102/items" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"LevelDefinition\":\"p1001\"", host.Body );
			Assert.Contains( "\"SerializedValue\":\"1\",\"DataType\":9", host.Body );
			host.Send( "GET", "/views/V102/L1/items" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "ACME service contract", host.Body );
			host.Send( "POST", "/favorites", "{\"Type\":0,\"ID\":1}" );
			host.Send( "GET", "/favorites" );
			Assert.Contains( "\"Title\":\"Welcome\"", host.Body );
		}
	}
}
