using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PRIVITOR.Tests
{
	public class FileTests
	{
		[Fact]
		public void ListsDownloadsAndAddsFiles()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/objects/0/1/latest/files" );
			Assert.True( 200 == host.Status, host.Body );
			int file = (int)JArray.Parse( host.Body )[ 0 ][ "ID" ];
			host.Send( "GET", "/objects/0/1/latest/files/" + file + "/content" );
			Assert.Equal( "Welcome to the sample vault.", host.Body );
			host.Send( "GET", "/objects/0/1/latest/content/Welcome.txt" );
			Assert.Equal( "Welcome to the sample vault.", host.Body );

			host.Send( "POST", "/files", "uploaded text", "application/octet-stream" );
			Assert.True( 200 == host.Status, host.Body );
			var upload = JObject.Parse( host.Body );
			upload[ "Title" ] = "Notes";
			upload[ "Extension" ] = "txt";
			host.Send( "POST", "/objects/0", "{\"PropertyValues\":[" +
				"{\"PropertyDef\":100,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":0}}}," +
				"{\"PropertyDef\":0,\"TypedValue\":{\"DataType\":1,\"Value\":\"Notes\"}}],\"Files\":[" + upload + "]}" );
			Assert.True( 200 == host.Status, host.Body );
			var created = JObject.Parse( host.Body );
			host.Send( "GET", "/objects/0/" + created[ "ObjVer" ][ "ID" ] + "/latest/files/" + created[ "Files" ][ 0 ][ "ID" ] + "/content" );
			Assert.Equal( "uploaded text", host.Body );
		}

		[Fact]
		public void DocumentWithAnnotationsComesThroughTheRenderer()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/objects/0/2/latest/files" );
			int file = (int)JArray.Parse( host.Body )[ 0 ][ "ID" ];
			host.Send( "GET", "/objects/0/2/latest/files/" + file + "/annotations" );
			Assert.Equal( "[]", host.Body );
			host.Send( "GET", "/objects/0/2/latest/files/" + file + "/annotation" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Equal( "application/pdf", host.Context.Response.ContentType );
			Assert.StartsWith( "Service contract", host.Body );
			host.Send( "POST", "/objects/0/2/latest/files/" + file + "/annotations", "<xfdf/>", "application/xml" );
			Assert.Contains( "Unable to save annotation", host.Body );
		}
	}
}
