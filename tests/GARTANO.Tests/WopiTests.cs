using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GARTANO.Tests
{
	// The WOPI host: Office Online calls wopi.ashx with the access token that the web client made for the user's session.
	[Collection( "Site" )]
	public class WopiTests
	{
		private readonly Site site;

		public WopiTests( Site site ) { this.site = site; }

		private string AccessToken( Browser user, int objectID, int fileID )
		{
			string sessionID = user.Cookies.GetCookies( site.Root )[ "ASP.NET_SessionId" ].Value;
			var data = new JObject
			{
				[ "sessionID" ] = sessionID, [ "VaultGUID" ] = Site.VaultGuid, [ "MainAppURL" ] = site.Root.ToString(), [ "ServerAddress" ] = site.Root.ToString().TrimEnd( '/' ), [ "returnURI" ] = "",
				[ "ObjVer" ] = new JObject { [ "Type" ] = 0, [ "ID" ] = objectID, [ "Version" ] = -1 },
				[ "fileObj" ] = new JObject { [ "ID" ] = fileID, [ "Version" ] = -1 }
			};
			var response = Site.Send( user, HttpMethod.Post, "REST/session/tempauthenticationtokens", JsonConvert.SerializeObject( data.ToString() ), Site.CsrfToken( user ) );
			return (string) JObject.Parse( response.Content.ReadAsStringAsync().Result )[ "Value" ];
		}

		private static HttpResponseMessage Wopi( HttpClient office, HttpMethod method, string path, string token, string body = null, params string[] headers )
		{
			var request = new HttpRequestMessage( method, "wopi.ashx/" + path + "?access_token=" + token );
			if( body != null )
				request.Content = new StringContent( body );
			for( int i = 0; i < headers.Length; i += 2 )
				request.Headers.Add( headers[ i ], headers[ i + 1 ] );
			return office.SendAsync( request ).Result;
		}

		[Fact]
		public void OfficeReadsTheFileAndIsToldTheLicenceAllowsNoWriting()
		{
			using( var user = site.LogIn( "admin" ) )
			using( var office = site.Client( presharedKey: false ) )
			{
				string token = AccessToken( user, 2, 1002 );

				var info = JObject.Parse( Wopi( office, HttpMethod.Get, "files/0;2;1002", token ).Content.ReadAsStringAsync().Result );
				Assert.Equal( "ACME service contract.txt", (string) info[ "BaseFileName" ] );
				// The server's licence does not allow modifications: Office is told that the user cannot write.
				Assert.False( (bool) info[ "UserCanWrite" ] );

				Assert.StartsWith( "Service contract", Wopi( office, HttpMethod.Get, "files/0;2;1002/contents", token ).Content.ReadAsStringAsync().Result );
			}
		}

		[Fact]
		public void OfficeBrowsesTheVaultAndIsToldItCannotCreateFiles()
		{
			using( var user = site.LogIn( "admin" ) )
			using( var office = site.Client( presharedKey: false ) )
			{
				string token = AccessToken( user, 1, 1001 );

				var bootstrap = JObject.Parse( Wopi( office, HttpMethod.Get, "wopibootstrapper", token ).Content.ReadAsStringAsync().Result )[ "Bootstrap" ];
				Assert.Equal( "admin", (string) bootstrap[ "SignInName" ] );

				var root = JObject.Parse( Wopi( office, HttpMethod.Get, "ecosystem/root_container_pointer", token ).Content.ReadAsStringAsync().Result )[ "ContainerPointer" ];
				Assert.Equal( "Sample Vault", (string) root[ "Name" ] );
				string container = (string) root[ "Url" ];
				Assert.False( (bool) JObject.Parse( office.GetAsync( container ).Result.Content.ReadAsStringAsync().Result )[ "UserCanCreateChildFile" ] );

				Assert.Contains( "\"Name\":\"All documents\"", office.GetAsync( container.Replace( "?", "/children?" ) ).Result.Content.ReadAsStringAsync().Result );
			}
		}

		[Fact]
		public void OfficeListsTheFilesOfAMultiFileDocument()
		{
			using( var user = site.LogIn( "admin" ) )
			using( var office = site.Client( presharedKey: false ) )
			{
				string csrf = Site.CsrfToken( user );
				var files = new JArray( new[] { "Part one", "Part two" }.Select( title =>
				{
					var upload = JObject.Parse( Site.Send( user, HttpMethod.Post, "REST/files", title, csrf ).Content.ReadAsStringAsync().Result );
					upload[ "Title" ] = title;
					upload[ "Extension" ] = "txt";
					return upload;
				} ) );
				var created = JObject.Parse( Site.Send( user, HttpMethod.Post, "REST/objects/0", "{\"PropertyValues\":[" +
					"{\"PropertyDef\":100,\"TypedValue\":{\"DataType\":9,\"Lookup\":{\"Item\":0}}},{\"PropertyDef\":0,\"TypedValue\":{\"DataType\":1,\"Value\":\"Parts\"}}," +
					"{\"PropertyDef\":22,\"TypedValue\":{\"DataType\":8,\"Value\":false}}],\"Files\":" + files + "}", csrf ).Content.ReadAsStringAsync().Result );
				int id = (int) created[ "ObjVer" ][ "ID" ];
				Assert.True( (bool) JObject.Parse( Site.Text( user, "REST/objects/0/" + id + "/latest/mfdcontents" ) )[ "IsMFDContents" ] );

				string token = AccessToken( user, id, (int) created[ "Files" ][ 0 ][ "ID" ] );
				var children = JObject.Parse( Wopi( office, HttpMethod.Get, "containers/" + WebUtility.UrlEncode( Site.VaultGuid + "/0;" + id ) + "/children", token ).Content.ReadAsStringAsync().Result );
				Assert.Empty( children[ "ChildContainers" ] );
				Assert.Equal( new[] { "Part one.txt", "Part two.txt" }, children[ "ChildFiles" ].Select( f => (string) f[ "Name" ] ) );
			}
		}

		[Fact]
		public void DesktopClientOpensTheHostPageWithItsVaultSession()
		{
			// The desktop client: another process over the same server (the document server's API on the same seed), signed in to the vault.
			var server = new MFilesAPI.MFilesServerApplication();
			server.Connect( MFilesAPI.MFAuthType.MFAuthTypeSpecificMFilesUser, "admin", "admin" );
			string sessionID = server.GetVaults()[ 1 ].LogIn().LoginSessionID;
			using( var client = site.Client() )
			{
				var request = new HttpRequestMessage( HttpMethod.Get, "REST/vault/wopidiscovery" ) { Headers = { { "X-Existing-Vault-SessionID", sessionID } } };
				var actions = JObject.Parse( client.SendAsync( request ).Result.Content.ReadAsStringAsync().Result );
				var data = new JObject { [ "sessionID" ] = sessionID, [ "vault" ] = Site.VaultGuid, [ "actionUrl" ] = actions[ "txt-EDIT" ],
					[ "fileObj" ] = new JObject { [ "ID" ] = 1001, [ "Version" ] = -1, [ "Extension" ] = "txt" } };
				request = new HttpRequestMessage( HttpMethod.Post, "REST/session/tempauthenticationtokens" )
				{
					Content = new StringContent( JsonConvert.SerializeObject( data.ToString() ), Encoding.UTF8, "application/json" ),
					Headers = { { "X-Existing-Vault-SessionID", sessionID }, { "X-One-Time-Token", "true" } }
				};
				var token = client.SendAsync( request ).Result;
				Assert.Equal( HttpStatusCode.OK, token.StatusCode );

				var host = client.GetAsync( "WopiHost.aspx?access_token=" + JObject.Parse( token.Content.ReadAsStringAsync().Result )[ "Value" ] ).Result;
				string page = host.Content.ReadAsStringAsync().Result;
				Assert.Equal( HttpStatusCode.OK, host.StatusCode );
				Assert.Contains( "action=\"" + Site.OfficeEditor + "\"", page );
				Assert.Contains( "href=\"" + Site.OfficeIcon + "\"", page );

				string accessToken = Regex.Match( page, "name=\"access_token\" value=\"([^\"]+)\"" ).Groups[ 1 ].Value;
				var ended = client.GetAsync( "WopiEnded.aspx?select=" + accessToken ).Result;
				Assert.Equal( HttpStatusCode.OK, ended.StatusCode );
			}
		}

		[Fact]
		public void HostPagesRefuseRequestsWithoutTokenData()
		{
			using( var client = site.Client() )
			{
				Assert.Equal( HttpStatusCode.Forbidden, client.GetAsync( "WopiHost.aspx" ).Result.StatusCode );
				Assert.Equal( HttpStatusCode.NotFound, client.GetAsync( "WopiEnded.aspx?select=unknown" ).Result.StatusCode );
			}
		}
	}
}
