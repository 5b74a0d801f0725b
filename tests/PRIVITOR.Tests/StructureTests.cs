using Xunit;

namespace PRIVITOR.Tests
{
	public class StructureTests
	{
		[Fact]
		public void ObjectTypesClassesAndValueListItems()
		{
			var host = SessionTests.LoggedIn( "admin" );
			host.Send( "GET", "/structure/objecttypes" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"Name\":\"Customer\"", host.Body );
			host.Send( "GET", "/structure/classes" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "Contract", host.Body );
			host.Send( "GET", "/valuelists/102/items" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "Invoice", host.Body );
			host.Send( "POST", "/valuelists/102/items", "{\"Name\":\"Receipt\"}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", "/valuelists/102/items" );
			Assert.Contains( "Receipt", host.Body );
		}
	}
}
