// The server's part for GroundLink: the cloud agent and the ground agent are vault applications that the server loads.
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
		const string VaultGuid = "{C9A1B4D2-5E6F-4A7B-8C9D-0E1F2A3B4C5D}";
		const string Usage = "usage: VaultServer groundlink cloud <port> <sharedkey> <seconds> | ground <port> <sharedkey> <folder> <seconds>";

		public static int Run( string[] args )
		{
			if( args.Length < 5 || ( args[ 1 ] == "ground" && args.Length < 6 ) )
			{
				Console.Error.WriteLine( Usage );
				return 2;
			}
			// The server's event log: the hosts' error reports go to stderr.
			System.Diagnostics.Trace.Listeners.Add( new System.Diagnostics.ConsoleTraceListener( true ) );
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

		static Vault LogIn()
		{
			return new MFilesServerApplicationClass().LogInAsUserToVaultEx( VaultGuid, null, MFAuthType.MFAuthTypeSpecificMFilesUser, "admin", "admin", "" );
		}

		// The administrator's configuration of a vault application, where its settings helper reads it.
		static void Configure( Vault vault, string key, object settings )
		{
			var values = new NamedValues();
			values[ key ] = JsonConvert.SerializeObject( settings );
			vault.NamedValueStorageOperations.SetNamedValues( MFNamedValueType.MFConfigurationValue, "M-Files.Settings", values );
		}

		static ApplicationHost CreateHost( ServerVaultDataAccess dataAccess )
		{
			var systemUsers = new[]
			{
				new CallInformation { UserID = -101, SpecialUserType = ExtensionAuthenticationSpecialUserType.Background },
				new CallInformation { UserID = -102, SpecialUserType = ExtensionAuthenticationSpecialUserType.Permissions },
			};
			return new ApplicationHost( dataAccess, new ProviderErrorReporting(), systemUsers );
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
			var vault = LogIn();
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

			var dataAccess = new ServerVaultDataAccess( vault );
			string temp = TempPath( "cloud" );
			using( var host = CreateHost( dataAccess ) )
			{
				string baseDir = Path.GetDirectoryName( typeof( CloudAgentApplication ).Assembly.Location );
				var serverAccess = new CloudServerAccess( dataAccess );
				var info = new VaultApplicationInfo( CloudAgentApplication.AppGuid, "GroundLink cloud agent", "1.0", "GroundLink cloud agent", "VaultServer",
					typeof( CloudAgentApplication ).Assembly.Location, typeof( CloudAgentApplication ).FullName, baseDir, temp, null );
				serverAccess.Application = info;
				var application = (CloudAgentApplication) host.LoadLocalApplication( info, vault, serverAccess, new OperationContext { TransactionVault = vault } );
				var connectors = StartConnectors( host, vault, serverAccess, info, application );
				Console.WriteLine( "cloud agent " + ( application.IsServerListening() ? "listening on 127.0.0.1:" + port : "not listening: " + application.GetLastServerError() ) );

				int seen = 0;
				var end = DateTime.UtcNow + duration;
				while( DateTime.UtcNow < end )
				{
					Thread.Sleep( 200 );
					bool changed;
					lock( dataAccess.Notifications )
					{
						changed = dataAccess.Notifications.Skip( seen ).Contains( "structure changed" );
						seen = dataAccess.Notifications.Count;
					}
					if( !changed )
						continue;

					// The server reinitializes the application on a vault structure change and takes its services anew.
					StopConnectors( connectors, vault );
					application.Reinitialize( new OperationContext { TransactionVault = vault }, info );
					connectors = StartConnectors( host, vault, serverAccess, info, application );
					Report( application, connectors, vault );
				}
				application.PrepareToStop( new OperationContext { TransactionVault = vault }, info );
				StopConnectors( connectors, vault );
			}
			Directory.Delete( temp, true );
			return 0;
		}

		static RepositoryConnectorHost StartConnectors( ApplicationHost host, Vault vault, ServerAccess serverAccess, VaultApplicationInfo info,
			CloudAgentApplication application )
		{
			var connectors = new RepositoryConnectorHost( host );
			connectors.Start( vault, new NativeConverter(), host, application.Services.Select( s => Tuple.Create( info, new RemoteRef<IService>( s ) ) ).ToList() );
			serverAccess.Connectors = connectors;
			return connectors;
		}

		static void StopConnectors( RepositoryConnectorHost connectors, Vault vault )
		{
			connectors.PrepareToStop();
			connectors.Stop( vault );
			connectors.Dispose();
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
			var vault = LogIn();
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
					VaultGuid = VaultGuid,
					SharedSecret = key,
					ReconnectIntervalSeconds = 5,
				},
			} );

			var dataAccess = new ServerVaultDataAccess( vault );
			string temp = TempPath( "ground" );
			using( var host = CreateHost( dataAccess ) )
			{
				string baseDir = Path.GetDirectoryName( typeof( GroundLinkVerb ).Assembly.Location );
				var info = new VaultApplicationInfo( new Guid( "8C0B7F4E-2D1A-4E55-9E3B-6A0F1C2D3E4F" ), "Folder connector", "1.0", "Sample folder connector",
					"VaultServer", Path.Combine( baseDir, "FolderConnector.dll" ), "FolderConnector.FolderConnectorApplication", baseDir, temp, null );
				var services = host.LoadApplication( info, vault, new ServerAccess( dataAccess ) { Application = info },
					new OperationContext { TransactionVault = vault }, groundLink: true );
				var wrapper = (IApplicationExtensionService) services.Single().Item2.Target;

				// The ground agent's dashboard shows this status of each application it wraps.
				string last = null;
				var end = DateTime.UtcNow + duration;
				while( DateTime.UtcNow < end )
				{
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
