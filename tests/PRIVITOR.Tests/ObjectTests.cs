using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace PRIVITOR.Tests
{
	public class ObjectTests
	{
		[Fact]
		public void ReadsObjectAndItsProperties()
		{
			var host = SessionTests.LoggedIn();
			host.Send( "GET", "/objects/0/1/latest" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"Title\":\"Welcome\"", host.Body );
			host.Send( "GET", "/objects/0/1/latest/properties" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "A first document in the sample vault.", host.Body );

			// The contract refers to its customer (the class, the users and the workflow are value lists, left out).
			host.Send( "GET", "/objects/0/2/latest/relationshipsfrom" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Equal( "ACME Corporation", (string)JArray.Parse( host.Body ).Single()[ "Title" ] );
			host.Send( "GET", "/objects/101/1/latest/subobjects" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"Title\":\"Jane Roe\"", host.Body );
		}

		[Fact]
		public void CreatesObjectAndRenamesIt()
		{
			var host = SessionTests.LoggedIn( "admin" );
			host.Send( "POST", "/objects/101", "{\"PropertyValues\":[" +
				"{\"PropertyDef\":100,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":101}}}," +
				"{\"PropertyDef\":0,\"TypedValue\":{\"DataType\":1,\"Value\":\"Globex\"}}],\"Files\":[]}" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "\"Title\":\"Globex\"", host.Body );
			int id = (int)JObject.Parse( host.Body )[ "ObjVer" ][ "ID" ];
			host.Send( "PUT", "/objects/101/" + id + "/latest/title", "{\"Value\":\"Globex Inc\"}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", "/objects/101/" + id + "/latest/title" );
			Assert.True( 200 == host.Status, host.Body );
			Assert.Contains( "Globex Inc", host.Body );
			host.Send( "GET", "/objects/101/" + id + "/latest" );
			Assert.Contains( "\"Class\":101,", host.Body );
			host.Send( "DELETE", "/objects/101/" + id + "/latest?allVersions=true" );
			Assert.True( 204 == host.Status, host.Body );
			host.Send( "GET", "/objects/101/" + id + "/latest" );
			Assert.Equal( 404, host.Status );
		}

		/// <summary>
		/// Creates a contract of ACME in the given state of the contract approval workflow and returns its path;
		/// state 0 names the workflow alone, for the object to enter its first state.
		/// </summary>
		static string CreateContract( RestHost host, int state )
		{
			host.Send( "POST", "/objects/0", "{\"PropertyValues\":[" +
				"{\"PropertyDef\":100,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":1}}}," +
				"{\"PropertyDef\":0,\"TypedValue\":{\"DataType\":1,\"Value\":\"Support contract\"}}," +
				"{\"PropertyDef\":1001,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":1}}}" + ( state == 0 ? "],\"Workflow\":101," : "," +
				"{\"PropertyDef\":38,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":101}}}," +
				"{\"PropertyDef\":39,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":" + state + "}}}]," ) + "\"Files\":[]}" );
			Assert.True( 200 == host.Status, host.Body );
			return "/objects/0/" + JObject.Parse( host.Body )[ "ObjVer" ][ "ID" ] + "/latest";
		}

		[Fact]
		public void MovesContractToTheNextWorkflowState()
		{
			var host = SessionTests.LoggedIn();
			string contract = CreateContract( host, 0 );
			host.Send( "GET", contract + "/workflowstate" );
			Assert.Contains( "\"StateID\":201", host.Body );
			host.Send( "PUT", contract + "/workflowstate", "{\"WorkflowID\":101,\"StateID\":202}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", contract + "/workflowstate" );
			Assert.Contains( "Waiting for approval", host.Body );
		}

		[Fact]
		public void ApprovalNeedsAnElectronicSignature()
		{
			var host = SessionTests.LoggedIn();
			string contract = CreateContract( host, 202 );

			host.Send( "PUT", contract + "/setworkflowstate", "{\"WorkflowID\":101,\"StateID\":203}" );
			Assert.NotEqual( 200, host.Status );
			Assert.Contains( "\"Name\":\"ESignException\"", host.Body );

			host.Send( "PUT", contract + "/setworkflowstate", "{\"WorkflowID\":101,\"StateID\":203," +
				"\"Authentication\":{\"Username\":\"alice\",\"Password\":\"alice\"}," +
				"\"ESignResponses\":[{\"signatureMeaning\":\"Approved\",\"signatureReason\":\"Contract approval\"}]}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", contract + "/workflowstate" );
			Assert.Contains( "\"StateID\":203", host.Body );
		}

		[Fact]
		public void ChecksOutAndChecksIn()
		{
			var host = SessionTests.LoggedIn();
			string contract = CreateContract( host, 201 );
			host.Send( "PUT", contract + "/checkedout", "{\"Value\":2}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", contract + "/checkedout" );
			Assert.Equal( "{\"Value\":2}", host.Body );
			string objVer = "\"ID\":" + contract.Split( '/' )[ 3 ] + ",\"Type\":0,";
			host.Send( "GET", "/objects/getCheckedoutObjects" );
			Assert.Contains( objVer, host.Body );
			host.Send( "PUT", contract + "/checkedout", "{\"Value\":0}" );
			Assert.True( 200 == host.Status, host.Body );
			host.Send( "GET", contract + "/checkedout" );
			Assert.Equal( "{\"Value\":0}", host.Body );
			host.Send( "GET", "/objects/getCheckedoutObjects" );
			Assert.DoesNotContain( objVer, host.Body );
		}
	}
}
