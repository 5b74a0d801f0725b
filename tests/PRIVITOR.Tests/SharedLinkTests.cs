using Newtonsoft.Json.Linq;
using Xunit;

namespace PRIVITOR.Tests
{
	public class SharedLinkTests
	{
		[Fact]
		public void SharedFileIsReadWithoutLogin()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/objects/0/1/latest/files" );
			var file = JArray.Parse( host.Body )[ 0 ];
			host.Send( "POST", "/sharedlinks", "{\"ObjVer\":{\"Type\":0,\"ID\":1,\"Version\":-1},\"FileVer\":{\"ID\":" + file[ "ID" ] + ",\"Version\":-1},\"Description\":\"for a partner\"}" );
			Assert.True( 200 == host.Status, host.Body );
			string key = (string)JObject.Parse( host.Body )[ "AccessKey" ];
			host.Send( "GET", "/sharedlinks" );
			Assert.Contains( key, host.Body );

			var anonymous = new RestHost();
			anonymous.Send( "GET", "/sharedlinks/" + SessionTests.Vault + "/" + key + "/content" );
			Assert.True( 200 == anonymous.Status, anonymous.Body );
			Assert.Equal( "Welcome to the sample vault.", anonymous.Body );
			anonymous.Send( "GET", "/sharedlinks/" + SessionTests.Vault + "/" + key + "/sharedfileinfo" );
			Assert.Equal( "Welcome", (string)JObject.Parse( anonymous.Body )[ "Title" ] );
		}
	}
}
