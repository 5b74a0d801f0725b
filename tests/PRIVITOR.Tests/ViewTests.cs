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
			host.Send( "PUT", "/views/saveuistate", "{\"FolderInfo\":{\"Path\":\"V101/\"},\"UIState\":{\"ListingUIState\":{" +
				"\"Columns\":[{\"ID\":0,\"Position\":0,\"Width\":420,\"Visible\":true}],\"ColumnSortings\":[{\"ID\":0,\"Index\":0}]}}}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", "/views/V101/items" );
			Assert.Contains( "{\"Name\":\"Name\",\"ID\":0,\"Visible\":true,\"Width\":420,", host.Body );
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
