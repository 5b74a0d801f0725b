using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CyviRel.ExternalConnectorHost.GroundLink.CloudAgent;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using Newtonsoft.Json;
using Xunit;

namespace ExternalConnectorHost.Tests
{
	/// <summary>
	/// GroundLink between two server processes on 127.0.0.1: the cloud vault's server with the cloud agent, and an
	/// on-premises server whose folder connector the ground agent offers to the cloud.
	/// </summary>
	public class GroundLinkTests : IClassFixture<GroundLinkTests.Link>
	{
		public class Link : IDisposable
		{
			public readonly string Root = Path.Combine( Path.GetTempPath(), "groundlink-" + Guid.NewGuid().ToString( "N" ) );
			public readonly string[] Cloud, Ground;

			public Link()
			{
				Directory.CreateDirectory( Path.Combine( this.Root, "reports" ) );
				File.WriteAllText( Path.Combine( this.Root, "readme.txt" ), "hello" );
				Run( "secret", "secret", 16, 10, out this.Cloud, out this.Ground );
			}

			public void Run( string cloudKey, string groundKey, int cloudSeconds, int groundSeconds, out string[] cloud, out string[] ground )
			{
				int port = FreePort();
				using( var cloudProcess = Start( "cloud", port, cloudKey, cloudSeconds ) )
				{
					// The cloud agent listens before the ground agent connects.
					string first = cloudProcess.StandardOutput.ReadLine();
					using( var groundProcess = Start( "ground", port, groundKey + " \"" + this.Root + "\"", groundSeconds ) )
						ground = Lines( groundProcess );
					cloud = new[] { first }.Concat( Lines( cloudProcess ) ).ToArray();
				}
			}

			static int FreePort()
			{
				var listener = new TcpListener( IPAddress.Loopback, 0 );
				listener.Start();
				int port = ( (IPEndPoint) listener.LocalEndpoint ).Port;
				listener.Stop();
				return port;
			}

			static Process Start( string side, int port, string arguments, int seconds )
			{
				string exe = Path.Combine( Path.GetDirectoryName( typeof( VaultServer.GroundLinkVerb ).Assembly.Location ), "VaultServer.exe" );
				var info = new ProcessStartInfo( "mono", $"\"{exe}\" groundlink {side} {port} {arguments} {seconds}" )
				{
					UseShellExecute = false,
					RedirectStandardOutput = true,
				};
				// The cloud runs a newer server than the on-premises one.
				if( side == "cloud" )
					info.EnvironmentVariables[ "MFILESAPI_SERVER_VERSION" ] = "24.2.0.0";
				return Process.Start( info );
			}

			static string[] Lines( Process process )
			{
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				return output.Split( new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries );
			}

			public void Dispose() => Directory.Delete( this.Root, true );
		}

		readonly Link link;

		public GroundLinkTests( Link link )
		{
			this.link = link;
		}

		List<RemoteServiceStatusInfo> Status( string[] cloud ) =>
			JsonConvert.DeserializeObject<List<RemoteServiceStatusInfo>>( cloud.Last( l => l.StartsWith( "status " ) ).Substring( 7 ) );

		[Fact]
		public void GroundAgentCallsTheCloudAgentWhichCallsItsApplicationBack()
		{
			// Connecting pings and registers with the cloud agent; the services are known only from the callback.
			Assert.Contains( "ground connected Connected", this.link.Ground );
			Assert.Equal( "Folder connector", this.Status( this.link.Cloud ).Single().Name );
		}

		[Fact]
		public void WrongSharedKeyIsRefused()
		{
			this.link.Run( "secret", "guess", 6, 3, out var cloud, out var ground );

			Assert.Contains( ground, l => l.Contains( "PermissionDenied" ) );
			Assert.DoesNotContain( ground, l => l.StartsWith( "ground connected" ) );
			Assert.DoesNotContain( cloud, l => l.StartsWith( "status " ) );
		}

		[Fact]
		public void CloudAgentListsTheRemoteServicesWithTheirStatus()
		{
			var service = this.Status( this.link.Cloud ).Single();
			Assert.True( service.IsConnected );
			Assert.Equal( "Sample Vault", service.VaultName );
			var connection = service.Connections.Single();
			Assert.Equal( "docs", connection.Id );
			Assert.True( connection.CanOpenSessions );

			// The remote vault's node in the configuration domain shows the service as connected.
			string dashboard = this.link.Cloud.Single( l => l.StartsWith( "dashboard Sample Vault: " ) );
			Assert.Contains( "<b>Folder connector</b> <span class=\"status status-ok\">", dashboard );
		}

		[Fact]
		public void CloudServesFolderContentsThroughTheGroundAgent()
		{
			Assert.Contains( "docs folder reports", this.link.Cloud );
			Assert.Contains( "docs object readme", this.link.Cloud );

			// The ground agent fetched the newer server's SDK assembly, checked it and asked its server to restart the applications.
			Assert.Contains( "ground server: application restart", this.link.Ground );
		}

		// The server's own GroundLink endpoint hands its connections to the channel, which admits a client by its shared key.
		class Endpoint : MFServerRemotingService
		{
			public Endpoint() : base( new VaultServer.ServerVaultDataAccess( null ) ) { }
			public override void ActivateListener() { }
		}

		[Fact]
		public void ChannelAdmitsOnlyClientsWithAConfiguredSharedKey()
		{
			var endpoint = new Endpoint();
			var channel = new GrpcServerChannel( endpoint );
			channel.StartListening( new GrpcRemotingServiceSettings { SharedSecrets = new[] { "first", "second key" } } );

			endpoint.NotifyConnectionOpen( 1, Headers( "one", "cyvirel-groundlink-sharedkey", "first" ) );
			endpoint.NotifyConnectionOpen( 2, Headers( "two", "cyvirel-groundlink-sharedkey-pct", "second%20key" ) );
			Assert.NotNull( channel.GetConnection( "one" ) );
			Assert.NotNull( channel.GetConnection( "two" ) );

			foreach( var headers in new[] { Headers( "three", "cyvirel-groundlink-sharedkey", "third" ), Headers( "three", "other", "first" ) } )
			{
				var refused = Assert.Throws<Grpc.Core.RpcException>( () => endpoint.NotifyConnectionOpen( 3, headers ) );
				Assert.Equal( Grpc.Core.StatusCode.PermissionDenied, refused.StatusCode );
			}
			Assert.Null( channel.GetConnection( "three" ) );
		}

		static Dictionary<string, string> Headers( string clientId, string name, string value ) =>
			new Dictionary<string, string> { { "cyvirel-remoting-server-id", clientId }, { name, value } };
	}
}
