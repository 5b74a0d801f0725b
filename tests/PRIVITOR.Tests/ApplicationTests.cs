using System.IO;
using Xunit;

namespace PRIVITOR.Tests
{
	public class ApplicationTests
	{
		[Fact]
		public void ListsTheApplicationPublishedInTheVault()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/applications" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "Sample web extension", host.Body );
			Assert.Contains( Directory.GetFiles( Path.Combine( Path.GetTempPath(), "App_Data" ), "customapplication.zip", SearchOption.AllDirectories ),
				path => path.EndsWith( Path.Combine( SessionTests.Vault, "{6B1A2C3D-4E5F-4061-8273-9485A6B7C8D9}", "customapplication.zip" ) ) );
			host.Send( "GET", "/applications/6B1A2C3D-4E5F-4061-8273-9485A6B7C8D9" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "Sample web extension", host.Body );
		}
	}
}
