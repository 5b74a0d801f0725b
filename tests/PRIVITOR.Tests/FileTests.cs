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

		[Fact]
		public void AnnotationsOfAFileAreSavedAndListedBack()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/vaults/" + SessionTests.Vault + "/annotationConfiguration" );
			var config = JObject.Parse( host.Body );
			Assert.True( (bool)config[ "AnnotationsEnabled" ], host.Body );
			host.Send( "GET", "/objects/0/1/latest" );
			var document = JObject.Parse( host.Body );
			var file = document[ "Files" ][ 0 ];

			// The viewer's annotation object names the document and its file by GUID and version.
			host.Send( "POST", "/files", "<xfdf><annots>first</annots></xfdf>", "application/octet-stream" );
			var upload = JObject.Parse( host.Body );
			upload[ "Title" ] = "annot";
			upload[ "Extension" ] = "xfdf";
			host.Send( "POST", "/objects/" + config[ "AnnotationObjectTypeID" ], "{\"PropertyValues\":[" +
				"{\"PropertyDef\":100,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":" + config[ "AnnotationClassID" ] + "}}}," +
				"{\"PropertyDef\":0,\"TypedValue\":{\"DataType\":1,\"Value\":\"Annotation\"}}," +
				"{\"PropertyDef\":" + config[ "TargetObjectPropDefID" ] + ",\"TypedValue\":{\"DataType\":1,\"Value\":\"" + document[ "ObjectGUID" ] + "-" + document[ "ObjVer" ][ "Version" ] + "\"}}," +
				"{\"PropertyDef\":" + config[ "TargetFilePropDefID" ] + ",\"TypedValue\":{\"DataType\":1,\"Value\":\"" + file[ "FileGUID" ] + "-" + file[ "Version" ] + "\"}}],\"Files\":[" + upload + "]}" );
			Assert.True( 200 == host.Status, host.Body );
			var annotation = JObject.Parse( host.Body );
			host.Send( "GET", "/objects/0/1/latest/files/" + file[ "ID" ] + "/annotations" );
			Assert.Contains( "\"ID\":" + annotation[ "ObjVer" ][ "ID" ] + ",\"Type\":" + config[ "AnnotationObjectTypeID" ], host.Body );

			// Saving posts the annotations on the annotation object's file; the document's file gives them back.
			host.Send( "POST", "/objects/" + config[ "AnnotationObjectTypeID" ] + "/" + annotation[ "ObjVer" ][ "ID" ] + "/latest/files/" + annotation[ "Files" ][ 0 ][ "ID" ] + "/annotations", "<xfdf><annots>saved</annots></xfdf>", "application/xml" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", "/objects/0/1/latest/" + file[ "ID" ] + "/xfdfs" );
			Assert.Equal( "<xfdf><annots>saved</annots></xfdf>", host.Body );
		}
	}
}
