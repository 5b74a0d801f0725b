using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GARTANO.Tests
{
	// The jobs of the web access site, each through the running site as a browser or client script does them.
	[Collection( "Site" )]
	public class SiteJobTests
	{
		private readonly Site site;

		public SiteJobTests( Site site ) { this.site = site; }

		[Theory]
		[InlineData( "login.aspx" )]
		[InlineData( "WindowsLogin.aspx" )]
		public void FormLoginOpensTheShellAndLogoutEndsTheSession( string page )
		{
			using( var client = site.LogIn( "alice" ) )
			using( var other = site.LogIn( "admin" ) )
			{
				Assert.Contains( "<div id=\"user\">Alice Example</div>", Site.Text( client, "Default.aspx" ) );

				// The page's page method, with the CSRF token that the login page hands out; another user opened the page last.
				string token = Regex.Match( Site.Text( client, "login.aspx" ), "\"gartano-csrftoken\": \"(\\w*)\"" ).Groups[ 1 ].Value;
				Site.Text( other, page );
				Assert.Equal( HttpStatusCode.OK, Site.Send( client, HttpMethod.Post, page + "/Logout", "{}", token ).StatusCode );

				Assert.Equal( HttpStatusCode.Forbidden, client.GetAsync( "REST/session/vault" ).Result.StatusCode );
				Assert.Contains( "url=login.aspx?url=Default.aspx", Site.Text( client, "Default.aspx" ) );
				Assert.Equal( HttpStatusCode.OK, other.GetAsync( "REST/session/vault" ).Result.StatusCode );
			}
		}

		[Fact]
		public void RememberedUserIsLoggedInByTheMasterPage()
		{
			string cookie;
			using( var client = site.Client() )
			{
				var request = new HttpRequestMessage( HttpMethod.Put, "REST/session" ) { Content = new StringContent( "{\"Username\":\"admin\",\"Password\":\"admin\"}" ) };
				request.Headers.Add( "X-RememberUser", "true" );
				var response = client.SendAsync( request ).Result;
				cookie = response.Headers.GetValues( "Set-Cookie" ).First( c => c.StartsWith( "gartano-remembermeToken=" ) ).Split( ';' )[ 0 ];
			}
			using( var client = site.Client() )
			{
				client.DefaultRequestHeaders.Add( "Cookie", cookie );
				Assert.Contains( "url=login.aspx?url=Default.aspx", Site.Text( client, "Default.aspx" ) );

				// The master page logged the remembered user in to the server; the vault is chosen next.
				Assert.Equal( HttpStatusCode.OK, Site.Send( client, HttpMethod.Put, "REST/session/vault", "{\"GUID\":\"" + Site.VaultGuid + "\"}" ).StatusCode );
				Assert.Contains( "<div id=\"user\">Vault Administrator</div>", Site.Text( client, "Default.aspx" ) );
			}
		}

		[Theory]
		[InlineData( "WindowsLogin.aspx", HttpStatusCode.Redirect )]
		[InlineData( "WebServiceSSO.aspx?popup=1", HttpStatusCode.OK )]
		public void WindowsSignInLogsTheWindowsUserIntoTheVault( string page, HttpStatusCode status )
		{
			using( var client = site.Client() )
			{
				Assert.Equal( status, client.GetAsync( page ).Result.StatusCode );
				Assert.Contains( "<div id=\"user\">Web server account</div>", Site.Text( client, "Default.aspx" ) );
			}
		}

		[Fact]
		public void ForgottenPasswordIsResetThroughTheMailedLink()
		{
			using( var client = site.Client() )
			{
				// The page asks for the user name or the e-mail address: the address alone finds the account.
				var sent = PostBack( client, "resetpassword.aspx", "btnResetPassword", "txtUsername", "", "txtEmailAddress", "alice@example.com" );
				Assert.Contains( "The password reset request has been sent.", sent );

				string link = Regex.Match( File.ReadAllText( Path.Combine( site.MailFolder, "alice.eml" ) ), "ResetPassword\\.aspx\\?\\S+", RegexOptions.IgnoreCase ).Value;
				var redirect = client.GetAsync( link ).Result;
				var newPassword = new System.Uri( site.Root, redirect.Headers.Location.OriginalString );
				Assert.Equal( "/NewPassword.aspx", newPassword.AbsolutePath );

				var set = PostBack( client, newPassword.PathAndQuery, "btnNewPassword", "txtNewPassword", "alice-2", "txtConfirmPassword", "alice-2" );
				Assert.Contains( "Your new password has been set.", set );
				site.AlicePassword = "alice-2";
			}
			site.LogIn( "alice" ).Dispose();
		}

		[Theory]
		[InlineData( "Default.aspx", 0 )]
		[InlineData( "Listing.aspx", 5 )]
		[InlineData( "ManageListing.aspx", 4 )]
		[InlineData( "SearchListing.aspx", 5 )]
		[InlineData( "CustomNavigator.aspx", 3 )]
		[InlineData( "MetadataCard.aspx", 9 )]
		public void ShellPagesHandTheirLayoutToTheClientScript( string page, int layout )
		{
			using( var client = site.LogIn( "admin" ) )
			{
				string text = Site.Text( client, page );
				Assert.Contains( "\"LayOut\":" + layout + ",", text );
				Assert.Contains( "\"UserNameForDisplay\":\"Vault Administrator\"", text );
			}
		}

		[Fact]
		public void FilesOpenByPageAndByHyperlink()
		{
			using( var client = site.LogIn( "admin" ) )
			{
				Assert.Equal( "Welcome to the sample vault.", Site.Text( client, "openfile.aspx?objtype=0&docid=1&showopendialog=1" ) );
				Assert.Equal( "Welcome to the sample vault.", Site.Text( client, "Link.ashx?action=download&vault=" + Site.VaultGuid + "&objectType=0&objectID=1&fileID=1001&showOpenDialog=1" ) );

				// A copied hyperlink (no open dialog) shows the file in the browser, converted to PDF.
				string pdf = Site.Text( client, "openfile.aspx?objtype=0&docid=1&fileid=1001" );
				Assert.StartsWith( "%PDF-", pdf );
				Assert.Contains( "(Welcome.txt) Tj T* (Welcome to the sample vault.) Tj", pdf );

				var metadata = client.GetAsync( "Link.ashx?action=showmetadata&vault=" + Site.VaultGuid + "&objectType=0&objectID=1" ).Result;
				Assert.Equal( "/MetadataCard.aspx?#C9A1B4D2-5E6F-4A7B-8C9D-0E1F2A3B4C5D/object/0/1/latest", metadata.Headers.Location.OriginalString );
			}
		}

		[Fact]
		public void UploadFrameStoresTheFileForTheNewObject()
		{
			using( var client = site.LogIn( "admin" ) )
			{
				var form = new MultipartFormDataContent();
				form.Add( new ByteArrayContent( System.Text.Encoding.UTF8.GetBytes( "uploaded text" ) ), "file", "Minutes.txt" );
				var request = new HttpRequestMessage( HttpMethod.Post, "UploadFrame.aspx?type=store" ) { Content = form };
				request.Headers.Add( "gartano-csrftoken", Site.CsrfToken( client ) );
				string page = client.SendAsync( request ).Result.Content.ReadAsStringAsync().Result;

				var upload = JArray.Parse( Regex.Match( page, "var uploadInfo = (.*);" ).Groups[ 1 ].Value )[ 0 ];
				Assert.Equal( "Minutes", (string) upload[ "Title" ] );
				Assert.Equal( 13, (int) upload[ "Size" ] );
			}
		}

		[Fact]
		public void DocumentComparisonFramesTheLineDiffOfTheTwoFiles()
		{
			using( var client = site.LogIn( "admin" ) )
			{
				var form = new FormUrlEncodedContent( new[]
				{
					new System.Collections.Generic.KeyValuePair<string, string>( "obj_ids", "1,2" ),
					new System.Collections.Generic.KeyValuePair<string, string>( "file_details", "1001,-1,1002,-1" )
				} );
				var request = new HttpRequestMessage( HttpMethod.Post, "DocumentComparison.aspx" ) { Content = form };
				request.Headers.Add( "gartano-csrftoken", Site.CsrfToken( client ) );
				string page = client.SendAsync( request ).Result.Content.ReadAsStringAsync().Result;
				string diff = Regex.Match( page, "<iframe id=\"comparison\" src=\"data:text/plain;charset=utf-8;base64,([^\"]*)\"" ).Groups[ 1 ].Value;
				Assert.StartsWith( "- Welcome to the sample vault.\n+ ", System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String( WebUtility.HtmlDecode( diff ) ) ) );
			}
		}

		[Fact]
		public void ThumbnailsAndIconsComeAsPngOfTheAskedSize()
		{
			using( var client = site.LogIn( "admin" ) )
			{
				Assert.Equal( "PNG 120x80", Png( client, "REST/objects/0/1/latest/files/1001/preview?width=120&height=80" ) );
				Assert.Equal( "PNG 48x48", Png( client, "REST/structure/objecttypes/0/icon?size=48" ) );
				Assert.Equal( "PNG 16x16", Png( client, "REST/structure/classes/1/icon" ) );
				Assert.Equal( "PNG 64x64", Png( client, "REST/repositories/folder/icon/folder?size=64" ) );
			}
		}

		[Fact]
		public void ExternalRepositoryViewListsItsFolderAndDownloadsItsFiles()
		{
			using( var client = site.LogIn( "alice" ) )
			{
				var login = Site.Send( client, HttpMethod.Post, "REST/repositories/folder/session", "{\"Username\":\"alice\",\"Password\":\"folder\"}", Site.CsrfToken( client ) );
				Assert.Equal( HttpStatusCode.OK, login.StatusCode );
				Assert.Contains( "\"DisplayName\":\"Shared folder\"", Site.Text( client, "REST/views/items?extensions=iml" ) );
				Assert.Contains( "\"ID\":\"Projects\"", Site.Text( client, "REST/views/Ufolder:/items?extensions=iml" ) );
				Assert.Contains( "\"ExternalRepositoryObjectID\":\"Projects|Plan.txt\"", Site.Text( client, "REST/views/Ufolder:/Ufolder:Projects/items?extensions=iml" ) );
				Assert.StartsWith( "Project plan", Site.Text( client, "REST/objects/0/ufolder:Projects%7CPlan.txt/latest/files/uProjects%7CPlan.txt/content" ) );
			}
		}

		[Fact]
		public void ErrorPagesTellWhatWentWrong()
		{
			using( var client = site.Client() )
			{
				Assert.Contains( "The session could not be established.", Site.Text( client, "errorpage.aspx" ) );
				Assert.Contains( "The resource was not found.", Site.Text( client, "ResourceNotFoundErrorPage.aspx" ) );

				// A hyperlink without its object is sent to the error page with the hyperlink's error.
				string page = Site.Text( client, "Link.ashx?action=download&vault=" + Site.VaultGuid );
				Assert.Contains( "<div id=\"message\">The link could not be opened.</div>", page );

				// A missing page or file answers with the site's own page.
				var missing = client.GetAsync( "Missing.aspx" ).Result;
				Assert.Equal( HttpStatusCode.NotFound, missing.StatusCode );
				Assert.Contains( "The resource was not found.", missing.Content.ReadAsStringAsync().Result );

				// Windows sign-in to a vault that the user has no account in.
				Assert.Contains( "<div id=\"InvalidVaultError\">You have no login account to this vault.</div>",
					Site.Text( client, "WindowsLogin.aspx?vault={00000000-0000-0000-0000-000000000001}" ) );
			}
		}

		[Fact]
		public void BrowserLanguageWithoutACultureGetsTheDefaultLanguage()
		{
			using( var client = site.Client() )
			{
				client.DefaultRequestHeaders.Add( "Accept-Language", "ast-ES" );
				Assert.Contains( "The session could not be established.", Site.Text( client, "errorpage.aspx" ) );
			}
		}

		[Fact]
		public void FileTypeIconsAreServedWithoutTheKey()
		{
			using( var anyone = site.Client( presharedKey: false ) )
			{
				foreach( string extension in new[] { "docx", "unknown" } )
				{
					var icon = anyone.GetAsync( "REST/structure/filetypes/" + extension + "/icon?size=16" ).Result;
					Assert.Equal( HttpStatusCode.OK, icon.StatusCode );
					Assert.Equal( "image/png", icon.Content.Headers.ContentType.MediaType );
				}
			}
		}

		[Fact]
		public void SharedLinkIsOpenToAnyoneAndListedForItsOwner()
		{
			string accessKey;
			using( var client = site.LogIn( "admin" ) )
			{
				var link = JObject.Parse( Site.Send( client, HttpMethod.Post, "REST/sharedlinks",
					"{\"ObjVer\":{\"Type\":0,\"ID\":1,\"Version\":1},\"FileVer\":{\"ID\":1001,\"Version\":1},\"Description\":\"for the partner\"}", Site.CsrfToken( client ) )
					.Content.ReadAsStringAsync().Result );
				accessKey = (string) link[ "AccessKey" ];
				Assert.Contains( "<td>for the partner</td>", Site.Text( client, "ManageSharedLinks.aspx?active-vault=" + WebUtility.UrlEncode( Site.VaultGuid ) ) );
			}

			// Without a session and without the pre-shared key: the public page and its content are left out of the key check.
			using( var anyone = site.Client( presharedKey: false ) )
			{
				string page = Site.Text( anyone, "SharedLinks.aspx?accesskey=" + accessKey + "&VaultGUID=" + Site.VaultGuid.Trim( '{', '}' ) );
				Assert.Contains( "<h1 id=\"title\">Welcome.txt</h1>", page );
				string content = Regex.Match( page, "href=\"(REST/sharedlinks/[^\"]*/content)\"" ).Groups[ 1 ].Value;
				Assert.Equal( "Welcome to the sample vault.", Site.Text( anyone, content ) );
			}
		}

		[Fact]
		public void PresharedKeyIsRequiredAndSetAsCookie()
		{
			using( var client = site.Client( presharedKey: false ) )
			{
				Assert.Equal( HttpStatusCode.Forbidden, client.GetAsync( "js/nulls.ashx" ).Result.StatusCode );

				var set = client.GetAsync( "SetPresharedKey.ashx?presharedKey=" + Site.PresharedKey ).Result;
				Assert.Equal( "The pre-shared key was set.", set.Content.ReadAsStringAsync().Result );
				string cookie = set.Headers.GetValues( "Set-Cookie" ).Single().Split( ';' )[ 0 ];
				Assert.Equal( "gartano-presharedkey=" + Site.PresharedKey, cookie );

				// The cookie is secure: a browser sends it over https, here it is sent by hand.
				client.DefaultRequestHeaders.Add( "Cookie", cookie );
				Assert.Equal( HttpStatusCode.OK, client.GetAsync( "js/nulls.ashx" ).Result.StatusCode );
			}
		}

		[Fact]
		public void ConfigurationPageIsForAdministratorsOnly()
		{
			using( var admin = site.LogIn( "admin" ) )
				Assert.Contains( "var isSystemAdministrator = true;", Site.Text( admin, "configuration.aspx" ) );
			using( var user = site.LogIn( "alice" ) )
				Assert.Equal( "/login.aspx?url=configuration.aspx&error=NA", user.GetAsync( "configuration.aspx" ).Result.Headers.Location.OriginalString );
		}

		[Fact]
		public void RestGatewayReachesTheWebServiceByPathAndByRestPath()
		{
			using( var client = site.LogIn( "admin" ) )
			{
				Assert.Contains( "\"Name\":\"Sample Vault\"", Site.Text( client, "REST/session/vault" ) );
				Assert.Contains( "\"Name\":\"Sample Vault\"", Site.Text( client, "PRIVITORRestHandler.ashx?restPath=session/vault" ) );
				Assert.Equal( "{\"Value\":\"" + Site.ServerVersion + "\"}", Site.Text( client, "REST/server/version" ) );

				// A route with a dotted segment followed by more segments.
				Assert.Equal( "1", Site.Text( client, "REST/vault/objectclass/CL.Contract/id" ) );
			}
		}

		[Fact]
		public void ProvisioningClientSignsInWithItsBearerToken()
		{
			foreach( string token in new[] { "sample-scim-token", "guessed-token" } )
			{
				using( var client = site.Client() )
				{
					// The vault of the host that the client calls, as the site settings map them.
					client.DefaultRequestHeaders.Add( "M-Files-original-host", Site.ScimHost );
					client.DefaultRequestHeaders.Add( "Authorization", "Bearer " + token );
					var groups = client.GetAsync( "REST/scim/Groups" ).Result;
					Assert.Equal( token == "sample-scim-token" ? HttpStatusCode.OK : HttpStatusCode.Forbidden, groups.StatusCode );
				}
			}
		}

		[Fact]
		public void ReportPageShowsTheReportServersReport()
		{
			using( var client = site.LogIn( "admin" ) )
			{
				Assert.Contains( "src=\"http://localhost/ReportServer?/Sales&amp;rs:Command=Render\"", Site.Text( client, "reportviewer/report.aspx?server=http://localhost/ReportServer&path=/Sales" ) );
				Assert.Contains( "<div id=\"error\">Invalid Server or ReportURL</div>", Site.Text( client, "reportviewer/report.aspx" ) );
			}
		}

		// The format and size of an image: a PNG's signature and header chunk.
		private static string Png( HttpClient client, string path )
		{
			byte[] png = client.GetByteArrayAsync( path ).Result;
			return System.Text.Encoding.ASCII.GetString( png, 1, 3 ) + " " + ( png[ 18 ] * 256 + png[ 19 ] ) + "x" + ( png[ 22 ] * 256 + png[ 23 ] );
		}

		// Posts a WebForms page back with its view state and the given field values, pressing the given button.
		private static string PostBack( HttpClient client, string page, string button, params string[] fields )
		{
			string form = Site.Text( client, page );
			var values = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
			foreach( Match hidden in Regex.Matches( form, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"" ) )
				values.Add( new System.Collections.Generic.KeyValuePair<string, string>( hidden.Groups[ 1 ].Value, WebUtility.HtmlDecode( hidden.Groups[ 2 ].Value ) ) );
			for( int i = 0; i < fields.Length; i += 2 )
				values.Add( new System.Collections.Generic.KeyValuePair<string, string>( fields[ i ], fields[ i + 1 ] ) );
			values.Add( new System.Collections.Generic.KeyValuePair<string, string>( button, "submit" ) );
			return client.PostAsync( page, new FormUrlEncodedContent( values ) ).Result.Content.ReadAsStringAsync().Result;
		}
	}
}
