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

			// A link made for co-authoring the checked-out object has no expiry; the list still answers.
			host.Send( "PUT", "/objects/0/1/latest/checkedout", "{\"Value\":2}" );
			host.Send( "PUT", "/objects/0/1/latest/createSharedLink", "\"" + file[ "ID" ] + "\"" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "PUT", "/objects/0/1/latest/checkedout", "{\"Value\":0}" );
			host.Send( "GET", "/sharedlinks" );
			Assert.True( 200 == host.Status, host.Body );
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
