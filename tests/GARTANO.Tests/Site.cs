using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace GARTANO.Tests
{
	// The site as a user reaches it: started with its host script (nginx + fastcgi-mono-server4) on a free loopback port.
	public sealed class Site : IDisposable
	{
		public readonly Uri Root;
		private readonly string script;
		private readonly int port;

		public Site()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while( !File.Exists( Path.Combine( dir, "Program.slnx" ) ) )
				dir = Path.GetDirectoryName( dir );
			script = Path.Combine( dir, "011_GARTANO", "host", "site.sh" );
			var listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			port = ( (IPEndPoint) listener.LocalEndpoint ).Port;
			listener.Stop();
			Run( "start", "--no-build" );
			Root = new Uri( "http://127.0.0.1:" + port + "/" );

			// The first request starts the application (Global.Application_Start).
			using( var client = Client() )
			{
				for( int attempt = 0; attempt < 120; attempt++ )
				{
					try
					{
						if( client.GetAsync( "js/nulls.ashx" ).Result.StatusCode != HttpStatusCode.BadGateway )
							return;
					}
					catch( AggregateException ) { }
					Thread.Sleep( 500 );
				}
			}
			throw new InvalidOperationException( "The site did not start on port " + port );
		}

		// A browser: keeps its cookies, does not follow redirects.
		public HttpClient Client()
		{
			var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
			return new HttpClient( handler ) { BaseAddress = Root };
		}

		private void Run( params string[] args )
		{
			var start = new ProcessStartInfo( "bash", "\"" + script + "\" " + args[ 0 ] + " " + port + ( args.Length > 1 ? " " + args[ 1 ] : "" ) )
				{ UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using( var process = Process.Start( start ) )
			{
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
			}
		}

		public void Dispose()
		{
			Run( "stop" );
		}
	}

	[CollectionDefinition( "Site" )]
	public class SiteCollection : ICollectionFixture<Site> { }
}
