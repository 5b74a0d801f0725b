using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace GARTANO.Tests
{
	// The site as a user reaches it: started with its host script (nginx + fastcgi-mono-server4) on a free loopback port,
	// over the document server stand-in's sample vault (stubs/MFilesAPI/seed.json).
	public sealed class Site : IDisposable
	{
		public const string VaultGuid = "{C9A1B4D2-5E6F-4A7B-8C9D-0E1F2A3B4C5D}";
		public const string PresharedKey = "site-test-key";
		public const string OfficeEditor = "https://office.example/te/texteditorframe.aspx?";
		public const string OfficeIcon = "https://office.example/text.ico";
		// The document server's version, newer than the stand-in's default.
		public const string ServerVersion = "24.2.0.0";
		public const string ScimHost = "scim.example.com";

		public readonly Uri Root;
		public readonly string MailFolder;
		public string AlicePassword = "alice";
		private readonly string script;
		private readonly string registry;
		private readonly string run;
		private readonly int port;

		public Site()
		{
			script = Path.Combine( Path.GetDirectoryName( SourceFile() ), "..", "..", "011_GARTANO", "host", "site.sh" );
			var listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			port = ( (IPEndPoint) listener.LocalEndpoint ).Port;
			listener.Stop();
			Root = new Uri( "http://127.0.0.1:" + port + "/" );

			// The administrator's settings of the site, in a registry of this run (Mono keeps HKLM in files; MONO_REGISTRY_PATH moves it).
			run = Path.Combine( Path.GetTempPath(), "gartano-site-test-" + port );
			string key = Path.Combine( run, "registry", "LocalMachine", "software", "motive", "m-files", "24.1.0.0", "server", "gartano" );
			Directory.CreateDirectory( key );
			File.WriteAllText( Path.Combine( key, "values.xml" ),
				"<values>\n<value name=\"PresharedKeyRequired\" type=\"int\">1</value>\n" +
				"<value name=\"PresharedKey1\" type=\"string\">" + PresharedKey + "</value>\n" +
				"<value name=\"DisplayForgotPasswordLink\" type=\"int\">1</value>\n" +
				"<value name=\"VaultDNSConfig\" type=\"string\">" + ScimHost + "=" + VaultGuid + "</value>\n</values>\n" );
			// The vault's WOPI settings name a discovery file of an Office Online that edits text files.
			string discovery = Path.Combine( run, "wopi-discovery.xml" );
			File.WriteAllText( discovery, "<wopi-discovery><net-zone name=\"external-https\"><app name=\"Text\" favIconUrl=\"" + OfficeIcon + "\">" +
				"<action name=\"edit\" ext=\"txt\" urlsrc=\"" + OfficeEditor + "\" /></app></net-zone></wopi-discovery>" );
			Directory.CreateDirectory( Path.Combine( key, "vaults", VaultGuid.ToLower() ) );
			File.WriteAllText( Path.Combine( key, "vaults", VaultGuid.ToLower(), "values.xml" ), "<values>\n<value name=\"WOPIEnabled\" type=\"int\">1</value>\n" +
				"<value name=\"WOPIDiscoveryURI\" type=\"string\">" + new Uri( discovery ).AbsoluteUri + "</value>\n</values>\n" );
			MailFolder = Path.Combine( run, "mail" );
			registry = Path.Combine( run, "registry" );
			Run( "start", "--no-build" );

			// The first request starts the application (Global.Application_Start).
			using( var client = Client() )
			{
				for( int attempt = 0; attempt < 120; attempt++ )
				{
					try
					{
						if( client.GetAsync( "js/nulls.ashx" ).Result.StatusCode == HttpStatusCode.OK )
							return;
					}
					catch( AggregateException ) { }
					Thread.Sleep( 500 );
				}
			}
			throw new InvalidOperationException( "The site did not start on port " + port );
		}

		// A browser that has the site's pre-shared key: keeps its cookies, does not follow redirects.
		public Browser Client( bool presharedKey = true )
		{
			var client = new Browser { BaseAddress = Root };
			if( presharedKey )
				client.DefaultRequestHeaders.Add( "X-PresharedKey", PresharedKey );
			return client;
		}

		// Logs in as the login page's script does: to the server, then to the vault.
		public Browser LogIn( string user, string password = null )
		{
			var client = Client();
			Send( client, HttpMethod.Put, "REST/session", "{\"Username\":\"" + user + "\",\"Password\":\"" + ( password ?? ( user == "alice" ? AlicePassword : user ) ) + "\"}" ).EnsureSuccessStatusCode();
			Send( client, HttpMethod.Put, "REST/session/vault", "{\"GUID\":\"" + VaultGuid + "\"}" ).EnsureSuccessStatusCode();
			return client;
		}

		// The CSRF token that the shell pages hand to the client script for its non-GET requests.
		public static string CsrfToken( HttpClient client )
		{
			return Regex.Match( Text( client, "Default.aspx" ), "\"gartano_csrf_token\":\"(\\w*)\"" ).Groups[ 1 ].Value;
		}

		public static HttpResponseMessage Send( HttpClient client, HttpMethod method, string path, string json, string csrfToken = null )
		{
			var request = new HttpRequestMessage( method, path ) { Content = new StringContent( json, Encoding.UTF8, "application/json" ) };
			if( csrfToken != null )
				request.Headers.Add( "gartano-csrftoken", csrfToken );
			return client.SendAsync( request ).Result;
		}

		public static string Text( HttpClient client, string path )
		{
			return client.GetAsync( path ).Result.Content.ReadAsStringAsync().Result;
		}

		private static string SourceFile( [System.Runtime.CompilerServices.CallerFilePath] string path = "" )
		{
			return path;
		}

		private void Run( params string[] args )
		{
			var start = new ProcessStartInfo( "bash", "\"" + script + "\" " + args[ 0 ] + " " + port + ( args.Length > 1 ? " " + args[ 1 ] : "" ) )
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			start.EnvironmentVariables[ "MONO_REGISTRY_PATH" ] = registry;
			start.EnvironmentVariables[ "MFILESAPI_MAIL" ] = MailFolder;
			start.EnvironmentVariables[ "MFILESAPI_SERVER_VERSION" ] = ServerVersion;
			using( var process = Process.Start( start ) )
			{
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
			}
		}

		public void Dispose()
		{
			Run( "stop" );
			Directory.Delete( run, true );
		}
	}

	public class Browser : HttpClient
	{
		public readonly CookieContainer Cookies;

		public Browser() : this( new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false } ) { }

		private Browser( HttpClientHandler handler ) : base( handler ) { Cookies = handler.CookieContainer; }
	}

	[CollectionDefinition( "Site" )]
	public class SiteCollection : ICollectionFixture<Site> { }
}
