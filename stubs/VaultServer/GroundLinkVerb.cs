// Stand-in for the document server's part for GroundLink: the cloud agent and the ground agent are vault applications that the server loads.
// One process is the cloud vault's server with the cloud agent, another the on-premises server whose connector the
// ground agent offers to the cloud.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.GroundLink;
using CyviRel.ExternalConnectorHost.GroundLink.CloudAgent;
using CyviRel.ExternalConnectorHost.GroundLink.GroundAgent;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
using CyviRel.Extensibility.Applications;
using MFilesAPI;
using Newtonsoft.Json;

namespace VaultServer
{
	public static class GroundLinkVerb
	{
		const string Usage = "usage: VaultServer groundlink cloud <port> <sharedkey> <seconds> | ground <port> <sharedkey> <folder> <seconds>";

		public static int Run( string[] args )
		{
			if( args.Length < 5 || ( args[ 1 ] == "ground" && args.Length < 6 ) )
			{
				Console.Error.WriteLine( Usage );
				return 2;
			}
			int port = int.Parse( args[ 2 ] );
			string key = args[ 3 ];
			switch( args[ 1 ] )
			{
				case "cloud": return RunCloud( port, key, TimeSpan.FromSeconds( int.Parse( args[ 4 ] ) ) );
				case "ground": return RunGround( port, key, Path.GetFullPath( args[ 4 ] ), TimeSpan.FromSeconds( int.Parse( args[ 5 ] ) ) );
				default:
					Console.Error.WriteLine( Usage );
					return 2;
			}
		}

		// The administrator's configuration of a vault application, where its settings helper reads it.
		static void Configure( Vault vault, string key, object settings )
		{
			var values = new NamedValues();
			values[ key ] = JsonConvert.SerializeObject( settings );
			vault.NamedValueStorageOperations.SetNamedValues( MFNamedValueType.MFConfigurationValue, "M-Files.Settings", values );
		}

		static string TempPath( string name )
		{
			string path = Path.Combine( Path.GetTempPath(), "groundlink-" + name + "-" + System.Diagnostics.Process.GetCurrentProcess().Id );
			Directory.CreateDirectory( path );
			return path;
		}

		/// <summary>
		/// The cloud vault's server: runs the cloud agent, which listens for ground agents on 127.0.0.1:port. When the agent
		/// reports a changed vault structure, the server reinitializes it and serves the repository connectors it then offers.
		/// The agent lives in the server's own domain: the sessions it hands on are GroundLink proxies, callable only where
		/// its channel is registered, and it keeps its server access alive itself.
		/// </summary>
		static int RunCloud( int port, string key, TimeSpan duration )
		{
			var server = ExternalConnectorHostVerb.Server.Open();
			var vault = server.Vault;
			Configure( vault, "CloudAgent", new CloudAgentSettings
			{
				Enabled = true,
				ReinitializationDelaySeconds = 0,
				Service = new GrpcRemotingServiceSettings
				{
					UseDedicatedVaultServer = true,
					VaultServer = new GrpcServerSettings { Host = "127.0.0.1", Endpoint = port },
					SharedSecrets = new[] { key },
				},
			} );

			string temp = TempPath( "cloud" );
			using( server )
			{
				string baseDir = Path.GetDirectoryName( typeof( CloudAgentApplication ).Assembly.Location );
				var serverAccess = new CloudServerAccess( server.DataAccess );
				var info = new VaultApplicationInfo( CloudAgentApplication.AppGuid, "GroundLink cloud agent", "1.0", "GroundLink cloud agent", "VaultServer",
					typeof( CloudAgentApplication ).Assembly.Location, typeof( CloudAgentApplication ).FullName, baseDir, temp, null );
				serverAccess.Application = info;
				var application = (CloudAgentApplication) server.Applications.LoadLocalApplication( info, vault, serverAccess, new OperationContext { TransactionVault = vault } );
				StartConnectors( server, serverAccess, info, application );
				Console.WriteLine( "cloud agent " + ( application.IsServerListening() ? "listening on 127.0.0.1:" + port : "not listening: " + application.GetLastServerError() ) );

				int seen = 0;
				var end = DateTime.UtcNow + duration;
				while( DateTime.UtcNow < end )
				{
					Thread.Sleep( 200 );
					bool changed;
					lock( server.DataAccess.Notifications )
					{
						changed = server.DataAccess.Notifications.Skip( seen ).Contains( "structure changed" );
						seen = server.DataAccess.Notifications.Count;
					}
					if( !changed )
						continue;

					// The server reinitializes the application on a vault structure change and takes its services anew.
					server.Connectors.PrepareToStop();
					server.Connectors.Stop( vault );
					server.Connectors.Dispose();
					application.Reinitialize( new OperationContext { TransactionVault = vault }, info );
					StartConnectors( server, serverAccess, info, application );
					Report( application, server.Connectors, vault );
				}
				application.PrepareToStop( new OperationContext { TransactionVault = vault }, info );
			}
			Directory.Delete( temp, true );
			return 0;
		}

		static void StartConnectors( ExternalConnectorHostVerb.Server server, ServerAccess serverAccess, VaultApplicationInfo info, CloudAgentApplication application )
		{
			server.Connectors = new RepositoryConnectorHost( server.Applications );
			server.Connectors.Start( server.Vault, new NativeConverter(), server.Applications,
				application.Services.Select( s => Tuple.Create( info, new RemoteRef<IService>( s ) ) ).ToList() );
			serverAccess.Connectors = server.Connectors;
		}

		// What the vault administrator sees of the ground agents (the cloud agent's status command), and the folders
		// of each remote connection as a user lists them.
		static void Report( CloudAgentApplication application, RepositoryConnectorHost connectors, Vault vault )
		{
			var operationContext = new OperationContext { TransactionVault = vault };
			string json = application.CloudAgentService.ExecuteExtensionMethod( operationContext, null, "GetStatusInfoForRemoteServices", "" );
			Console.WriteLine( "status " + json );
			foreach( var remoteVault in application.GetRemoteVaults() )
			{
				// The admin tool asks for a node's dashboard by its path in the configuration domain.
				var reference = new Dictionary<string, string> { { "domainPath", application.CloudAgentService.ServiceId + "." + remoteVault.Guid.ToString( "D" ) } };
				string dashboard = application.CloudAgentService.ExecuteExtensionMethod( operationContext, "", "GetDashboard", JsonConvert.SerializeObject( reference ) );
				Console.WriteLine( "dashboard " + remoteVault.Name + ": " + dashboard.Replace( "\n", " " ) );
			}
			foreach( var service in JsonConvert.DeserializeObject<List<RemoteServiceStatusInfo>>( json ) )
			{
				foreach( var connection in service.Connections )
				{
					try
					{
						var ctx = connectors.CreateCallContext( new CallInformation { UserID = 1, SpecialUserType = ExtensionAuthenticationSpecialUserType.Normal } );
						var contents = connectors.GetFolderContents( ctx, new ExternalRepositoryID( connection.Id, "" ), 0 );
						foreach( var f in contents.ExternalViewFolders )
							Console.WriteLine( connection.Id + " folder " + f.DisplayName );
						foreach( var o in contents.Objects )
							Console.WriteLine( connection.Id + " object " + o.Title );
					}
					catch( Exception e )
					{
						Console.WriteLine( connection.Id + " error " + e.Message );
					}
				}
			}
		}

		/// <summary>
		/// The on-premises server: the sample folder connector, loaded behind the ground agent, which connects out to the
		/// cloud agent on 127.0.0.1:port.
		/// </summary>
		static int RunGround( int port, string key, string root, TimeSpan duration )
		{
			var server = ExternalConnectorHostVerb.Server.Open();
			var vault = server.Vault;
			var connections = new NamedValues();
			connections[ "docs" ] = root;
			vault.NamedValueStorageOperations.SetNamedValues( MFNamedValueType.MFSystemAdminConfiguration, "FolderConnector.Connections", connections );
			Configure( vault, "GroundAgent", new GroundAgentSettings
			{
				Enabled = true,
				ConfigurationPassword = "ground",
				Channel = new GrpcClientChannelSettings
				{
					NetworkAddress = "127.0.0.1",
					Endpoint = port,
					Secure = false,
					VaultGuid = vault.GetGUID(), // the cloud vault: both servers serve copies of the seeded vault
					SharedSecret = key,
					ReconnectIntervalSeconds = 5,
				},
			} );

			string temp = TempPath( "ground" );
			using( server )
			{
				// The server keeps each version of an application in its own folder (the ground agent caches downloads beside it).
				string baseDir = Path.GetDirectoryName( typeof( GroundLinkVerb ).Assembly.Location );
				var info = new VaultApplicationInfo( new Guid( "8C0B7F4E-2D1A-4E55-9E3B-6A0F1C2D3E4F" ), "Folder connector", "1.0", "Sample folder connector",
					"VaultServer", Path.Combine( baseDir, "FolderConnector.dll" ), "FolderConnector.FolderConnectorApplication", Path.Combine( temp, "1.0" ), temp, null );
				var services = server.Applications.LoadApplication( info, vault, new ServerAccess( server.DataAccess ) { Application = info },
					new OperationContext { TransactionVault = vault }, groundLink: true );
				var wrapper = (IApplicationExtensionService) services.Single().Item2.Target;

				// The ground agent's dashboard shows this status of each application it wraps; what the applications ask of the
				// server is shown too.
				string last = null;
				int seen = 0;
				var end = DateTime.UtcNow + duration;
				while( DateTime.UtcNow < end )
				{
					lock( server.DataAccess.Notifications )
					{
						foreach( var notification in server.DataAccess.Notifications.Skip( seen ) )
							Console.WriteLine( "ground server: " + notification );
						seen = server.DataAccess.Notifications.Count;
					}
					var status = (GroundLinkStatusInfo) wrapper.GetExtension( typeof( GroundLinkStatusInfo ).FullName, null, null );
					string line = "ground " + ( status.IsConnected ? "connected" : "not connected" ) + " " + status.Flags
						+ ( status.LastConnectionError != null ? ": " + status.LastConnectionError.Replace( "\n", " " ) : "" );
					if( line != last )
						Console.WriteLine( line );
					last = line;
					Thread.Sleep( 200 );
				}
			}
			Directory.Delete( temp, true );
			return 0;
		}

		/// <summary>
		/// The server operations for the cloud agent, which also hand out the server's own GroundLink endpoint; the agent
		/// uses its dedicated gRPC server here.
		/// </summary>
		class CloudServerAccess : ServerAccess, IMFServerRemotingServiceProvider
		{
			readonly ServerVaultDataAccess dataAccess;

			public CloudServerAccess( ServerVaultDataAccess dataAccess ) : base( dataAccess )
			{
				this.dataAccess = dataAccess;
			}

			public MFServerRemotingService GetRemotingService() => new MFServerRemotingService( this.dataAccess );
		}
	}
}
