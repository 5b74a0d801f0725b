using Xunit;

namespace PRIVITOR.Tests
{
	public class SearchTests
	{
		[Fact]
		public void QuickSearchAndPropertyConditionFindObjects()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/objects?q=ACME" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "ACME service contract", host.Body );
			Assert.DoesNotContain( "\"Title\":\"Welcome\"", host.Body );

			host.Send( "GET", "/objects?pr1004>>=1000" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "ACME service contract", host.Body );
			host.Send( "GET", "/objects?pr1004>>=2000" );
			Assert.DoesNotContain( "ACME service contract", host.Body );
			host.Send( "GET", "/objects?p1004>>=1030" );
			Assert.Contains( "ACME service contract", host.Body );
			Assert.DoesNotContain( "Review the ACME contract", host.Body );
		}
	}
}
