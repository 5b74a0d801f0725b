// Stand-in for the document server's part for 020: builds the application host, loads a vault application into its own AppDomain,
// starts the repository connector host over it and calls it per request as the server does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.ApplicationServiceHosts;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;
using CyviRel.Extensibility.Applications;
using MFilesAPI;

namespace VaultServer
{
	public static class ExternalConnectorHostVerb
	{
		const string VaultGuid = "{C9A1B4D2-5E6F-4A7B-8C9D-0E1F2A3B4C5D}";

		// usage: VaultServer connector <folder> [list [<subfolder>]|show <path>|download <path> <target>|delete|undelete|lock|unlock <path>|login
		//   |crawl [<state file>]|rename <path> <new name>|upload <path> <source file>|icons]
		public static int Run( string[] args )
		{
			if( args.Length < 2 )
			{
				Console.Error.WriteLine( "usage: VaultServer connector <folder> [list [<subfolder>]|show|download|delete|undelete|lock|unlock <path>|login|crawl [<state file>]|rename <path> <new name>|upload <path> <source>|icons]" );
				return 2;
			}
			string root = Path.GetFullPath( args[ 1 ] );
			string action = args.Length > 2 ? args[ 2 ] : "list";

			using( var server = Server.Start( "docs", root ) )
			{
				var ctx = server.Connectors.CreateCallContext( Server.User( 1 ) );
				switch( action )
				{
					case "list":
						var folder = new ExternalRepositoryID( "docs", args.Length > 3 ? args[ 3 ] : "" );
						var contents = server.Connectors.GetFolderContents( ctx, folder, 0 );
						foreach( var f in contents.ExternalViewFolders )
							Console.WriteLine( "folder " + f.DisplayName );
						foreach( var o in contents.Objects )
							Console.WriteLine( "object " + o.Title );
						return 0;
					case "show":
					case "download":
					{
						var item = Find( server, ctx, args[ 3 ] );
						if( action == "show" )
						{
							var flags = new CyviRel.Extensibility.ExternalRepositories.ObjectDataRequestFlags { ObjectInfoRequested = true, PropertyValuesRequested = true };
							var data = server.Connectors.GetObjectData( ctx, flags, flags, new ObjVerCollection { item.ObjVer } ).Single();
							Console.WriteLine( "object " + data.ObjVer.ObjID.RepositoryItemId + " version " + data.ObjVer.Version.RepositoryObjectVersionId );
							foreach( var property in data.Properties )
								Console.WriteLine( "property " + property.PropertyDef + " = " + property.Value.GetDisplayValue() );
							foreach( var file in data.Files )
								Console.WriteLine( "file " + file.Name + " " + file.Size );
							foreach( var info in server.Connectors.GetObjectInfo( ctx, new ObjVerCollection { item.ObjVer } ) )
								Console.WriteLine( "info " + info.ObjVer.ObjID.RepositoryItemId + " files " + string.Join( ",", info.Files.Select( f => f.Name ) ) );
							foreach( var acl in server.Connectors.GetObjectPermissions( ctx, new ObjVerCollection { item.ObjVer } ) )
								Console.WriteLine( "acl entries " + acl.Entries.Count );
							return 0;
						}
						using( var session = server.Connectors.DownloadFile( ctx, new ObjFileVer( item.ObjID, item.Files.First().FileVersion ) ) )
						using( var target = File.Create( args[ 4 ] ) )
						{
							byte[] block;
							while( ( block = session.Read( 4096, out int read ) ) != null && read > 0 )
								target.Write( block, 0, read );
							Console.WriteLine( "downloaded " + target.Length + " bytes" );
						}
						return 0;
					}
					case "upload":
					{
						// The user saves new content into the file: the server writes it into the connector's upload session.
						var item = Find( server, ctx, args[ 3 ] );
						var content = File.ReadAllBytes( args[ 4 ] );
						var file = item.Files.First();
						file.Size = content.Length;
						using( var session = server.Connectors.UploadFile( ctx, item.ObjVer, file ) )
						{
							session.Write( content );
							session.Close();
							Console.WriteLine( "uploaded " + content.Length + " bytes, now " + session.GetUpdatedObjVer().ObjID.RepositoryItemId );
						}
						return 0;
					}
					case "icons":
						foreach( var icon in server.Connectors.GetIcons( ctx, new[] { new ExternalRepositoryID( "docs", "folder" ) }, true, 32 ) )
							Console.WriteLine( "icon " + icon + " png " + icon.Icon.Length + " bytes" );
						return 0;
					case "delete":
					case "undelete":
					case "lock":
					case "unlock":
					{
						// The server names an external object by its connection and the connector's "type!id".
						var objVer = new CyviRel.Common.Types.ObjVer( CyviRel.Common.Types.ObjID.Unmanaged( 0, "docs", "file!" + args[ 3 ] ), CyviRel.Common.Types.ObjVerVersion.Latest() );
						var objVers = new ObjVerCollection { objVer };
						Exception error = null;
						if( action == "delete" || action == "undelete" )
						{
							IEnumerable<ExtObjectInfo> infos;
							if( action == "delete" )
								server.Connectors.DeleteObjects( ctx, objVers, false, false, out infos, out error );
							else
								server.Connectors.UndeleteObjects( ctx, objVers, false, out infos, out error );
							Console.WriteLine( action + "d " + infos.Count() );
						}
						else
						{
							ObjVerCollection affected;
							if( action == "lock" )
								server.Connectors.LockObjects( ctx, objVers, false, out affected, out error );
							else
								server.Connectors.ReleaseLockForObjects( ctx, objVers, false, out affected, out error );
							Console.WriteLine( action + "ed " + affected.Count );
						}
						if( error != null )
							throw error;
						return 0;
					}
					case "login":
					{
						// The user signs in to the connection with the connector's (anonymous) authentication.
						var data = new CyviRel.Common.Types.ExtensionAuthenticationResponse { ConfigurationName = "anonymous" };
						data.Output.Add( new CyviRel.Common.Types.NamedValue( "user", CyviRel.Common.Types.TypedValue.Text( Environment.UserName ) ) );
						server.Connectors.TestAuthentication( ctx, 1, ExtensionAuthenticationSpecialUserType.Normal, "docs", data );
						Console.WriteLine( "authentication tested, logged in: " + server.Connectors.IsLoggedIn( ctx, "docs" ) );
						server.Connectors.LoginWithExtensionAuthentication( ctx, "docs", data );
						Console.WriteLine( "logged in: " + server.Connectors.IsLoggedIn( ctx, "docs" ) );
						try
						{
							server.Connectors.Logout( ctx, "docs", 1, ExtensionAuthenticationSpecialUserType.Normal );
							Console.WriteLine( "after logout: " + server.Connectors.IsLoggedIn( ctx, "docs" ) );
						}
						catch( InvalidOperationException e )
						{
							// An anonymous connection has no user-specific sign-in to end.
							Console.WriteLine( "logout refused: " + e.Message );
						}
						return 0;
					}
					case "crawl":
					{
						// The server's indexing rounds: it asks each index's indexer for more until the crawl is complete. It keeps where
						// each index stands (here in the state file) and goes on from there in the next rounds, with the changes since.
						string state = args.Length > 3 ? args[ 3 ] : null;
						var stored = state != null && File.Exists( state ) ? File.ReadAllLines( state ) : new string[ 3 ];
						Func<int, LogicalTimestamp> from = i => stored[ i ] == null ? Baseline() :
							new LogicalTimestamp( new CyviRel.Extensibility.Hosting.ExternalRepositories.LogicalTimestampString { Timestamp = stored[ i ] } );
						var name = new IndexName { RepositoryConnectionId = "docs" };
						var metadata = new IndexingRequest { IndexName = name.WithConfiguration( IndexedDataType.Metadata ), LastVersion = from( 0 ) };
						while( server.Connectors.HasMoreObjectsForMetadataIx( metadata, null, 100 ) > 0 )
						{
							var batch = server.Connectors.GetNextObjectsForMix( metadata, 100, null );
							foreach( var result in batch.Results )
								Console.WriteLine( "metadata " + result.Object.ObjID.RepositoryItemId );
							metadata = new IndexingRequest( metadata, batch.LastSeenVersion );
						}
						var files = new IndexingRequest { IndexName = name.WithConfiguration( IndexedDataType.FileData ), LastVersion = from( 1 ) };
						while( server.Connectors.HasMoreObjectsForFiledataIx( files, 100 ) > 0 )
						{
							var batch = server.Connectors.GetNextFilesForFix( files, 100, false );
							foreach( var result in batch.Results )
								Console.WriteLine( "file " + result.File.ObjFileVersion.ObjID.RepositoryItemId );
							files = new IndexingRequest( files, batch.LastSeenVersion );
						}
						var combined = new IndexingRequest { IndexName = name.WithConfiguration( IndexedDataType.Combined ), LastVersion = from( 2 ) };
						while( server.Connectors.HasMoreObjectsForIx( combined, null, 100 ).MoreObjects > 0 )
						{
							var batch = server.Connectors.GetNextObjectsForIx( combined, 100, null );
							foreach( var result in batch.Results )
								Console.WriteLine( "combined " + result.Object.PrimaryId.RepositoryItemId );
							combined = new IndexingRequest( combined, batch.LastSeenVersion );
						}
						if( state != null )
							File.WriteAllLines( state, new[] { metadata, files, combined }.Select( r => r.LastVersion.GetTimestampAsString() ) );
						return 0;
					}
					case "rename":
					{
						// The user renames a file: the indexers see the change and hand it to the server for quick indexing, and the
						// server asks each index for the data of the objects to index quickly, and for the removals.
						Console.WriteLine( "renamed " + server.Connectors.RenameObject( ctx, Find( server, ctx, args[ 3 ] ).ObjVer, args[ 4 ] ).ObjID.RepositoryItemId );
						for( int wait = 0; wait < 100 && !server.DataAccess.QuickIndexingModified.Any(); wait++ )
							System.Threading.Thread.Sleep( 100 );
						var modified = new CyviRel.Extensibility.ExternalRepositories.ExternalQuickIndexingObjectCollection();
						var destroyed = new CyviRel.Extensibility.ExternalRepositories.ExternalQuickIndexingObjectCollection();
						lock( server.DataAccess.Notifications )
						{
							modified.AddRange( server.DataAccess.QuickIndexingModified.GroupBy( o => o.ID.RepositoryItemId ).Select( g => g.First() ) );
							destroyed.AddRange( server.DataAccess.QuickIndexingDestroyed.GroupBy( o => o.ID.RepositoryItemId ).Select( g => g.First() ) );
						}
						var name = new IndexName { RepositoryConnectionId = "docs" };
						var modifications = new CyviRel.Common.Types.IndexingRequestFlags { AcceptModifications = true };
						var destructions = new CyviRel.Common.Types.IndexingRequestFlags { AcceptDestructions = true };
						Func<IndexedDataType, CyviRel.Common.Types.IndexingRequestFlags, IndexingRequest> request = ( type, flags ) =>
							new IndexingRequest { IndexName = name.WithConfiguration( type ), LastVersion = Baseline(), ControlFlags = flags };
						foreach( var result in server.Connectors.GetQuickIndexingObjectDataForMix( request( IndexedDataType.Metadata, modifications ), modified ).Results )
							Console.WriteLine( "metadata " + result.Object.ObjID.RepositoryItemId );
						foreach( var result in server.Connectors.GetQuickIndexingFileDataForFix( request( IndexedDataType.FileData, modifications ), modified, false ).Results )
							Console.WriteLine( "file " + result.File.ObjFileVersion.ObjID.RepositoryItemId );
						foreach( var result in server.Connectors.GetQuickIndexingDataForIx( request( IndexedDataType.Combined, modifications ), modified ).Results )
							Console.WriteLine( "combined " + result.Object.PrimaryId.RepositoryItemId );
						foreach( var result in server.Connectors.GetQuickIndexingDataForIx( request( IndexedDataType.Combined, destructions ), destroyed ).Results )
							Console.WriteLine( "removed " + result.Object.PrimaryId.RepositoryItemId );
						return 0;
					}
					default:
						Console.Error.WriteLine( "unknown action: " + action );
						return 2;
				}
			}
		}

		// The object is found where the user sees it: in its folder's contents, by title.
		static SearchResultsItem Find( Server server, CallContext ctx, string path )
		{
			string folderPath = path.Contains( "/" ) ? path.Substring( 0, path.LastIndexOf( '/' ) ) : "";
			return server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", folderPath ), 0 ).Objects
				.Single( o => o.Title == Path.GetFileNameWithoutExtension( path ) );
		}

		// The timestamp of an index that has seen nothing yet: the server's first request of a full crawl.
		static LogicalTimestamp Baseline() => new LogicalTimestamp( new CyviRel.Extensibility.Hosting.ExternalRepositories.LogicalTimestampString() );

		/// <summary>
		/// The server's objects for one vault: the vault, its data access, the application host and the loaded applications.
		/// </summary>
		public sealed class Server : IDisposable
		{
			public Vault Vault;
			public ServerVaultDataAccess DataAccess;
			public ServerAccess Access;
			public List<ServerAccess> ApplicationAccesses = new List<ServerAccess>();

			// The service hosts started over the applications; the server stops them before the applications.
			public List<IServiceHost> Hosts = new List<IServiceHost>();
			public ApplicationHost Applications;
			public List<Tuple<VaultApplicationInfo, RemoteRef<IService>>> Services = new List<Tuple<VaultApplicationInfo, RemoteRef<IService>>>();
			public RepositoryConnectorHost Connectors;

			public static CallInformation User( int id ) => new CallInformation { UserID = id, SpecialUserType = ExtensionAuthenticationSpecialUserType.Normal };

			/// <summary>
			/// Opens the vault and the application host, as the server does when the vault comes online.
			/// </summary>
			public static Server Open()
			{
				// The server's event log: the hosts' error reports go to stderr.
				if( !System.Diagnostics.Trace.Listeners.OfType<System.Diagnostics.ConsoleTraceListener>().Any() )
					System.Diagnostics.Trace.Listeners.Add( new System.Diagnostics.ConsoleTraceListener( true ) );
				var app = new MFilesServerApplicationClass();
				var vault = app.LogInAsUserToVaultEx( VaultGuid, null, MFAuthType.MFAuthTypeSpecificMFilesUser, "admin", "admin", "" );
				var server = new Server { Vault = vault, DataAccess = new ServerVaultDataAccess( vault ) };
				server.Access = new ServerAccess( server.DataAccess );
				var systemUsers = new[]
				{
					new CallInformation { UserID = -101, SpecialUserType = ExtensionAuthenticationSpecialUserType.Background },
					new CallInformation { UserID = -102, SpecialUserType = ExtensionAuthenticationSpecialUserType.Permissions },
				};
				server.Applications = new ApplicationHost( server.DataAccess, new ProviderErrorReporting(), systemUsers );
				return server;
			}

			/// <summary>
			/// Loads one of the sample applications built beside the server ("FolderConnector" is FolderConnector.dll,
			/// class FolderConnector.FolderConnectorApplication) into its own AppDomain.
			/// </summary>
			public void Load( string application )
			{
				string baseDir = Path.GetDirectoryName( typeof( Server ).Assembly.Location );
				// Each sample application keeps one guid, as an installed application does.
				var guid = new Guid( System.Security.Cryptography.MD5.Create().ComputeHash( System.Text.Encoding.UTF8.GetBytes( application ) ) );
				var info = new VaultApplicationInfo( guid, application, "1.0", "Sample application " + application, "VaultServer",
					Path.Combine( baseDir, application + ".dll" ), application + "." + application + "Application", baseDir, Path.GetTempPath(), null );
				// Each application gets its own server access, which knows the application it serves.
				var access = new ServerAccess( this.DataAccess ) { Application = info, Connectors = this.Connectors };
				this.ApplicationAccesses.Add( access );
				this.Services.AddRange( this.Applications.LoadApplication( info, this.Vault, access, new OperationContext { TransactionVault = this.Vault } ) );
			}

			/// <summary>
			/// Configures a folder connection and starts the repository connector host over the folder connector.
			/// </summary>
			public static Server Start( string connectionId, string root )
			{
				var server = Open();

				// The administrator configures the connection: its id and the folder it serves.
				var values = new NamedValues();
				values[ connectionId ] = root;
				server.Vault.NamedValueStorageOperations.SetNamedValues( MFNamedValueType.MFSystemAdminConfiguration, "FolderConnector.Connections", values );

				// ... and the account that reads permissions for the server (the connection is anonymous).
				var account = new CyviRel.Common.Types.ExtensionAuthenticationResponse { ConfigurationName = "anonymous" };
				account.Output.Add( new CyviRel.Common.Types.NamedValue( "user", CyviRel.Common.Types.TypedValue.Text( "server" ) ) );
				server.DataAccess.AddOrUpdateExtensionAuthentication( int.MinValue, ExtensionAuthenticationSpecialUserType.PullPermission, connectionId, "server", account );

				server.Load( "FolderConnector" );
				server.Connectors = new RepositoryConnectorHost( server.Applications );
				server.Connectors.Start( server.Vault, new NativeConverter(), server.Applications, server.Services );
				foreach( var access in server.ApplicationAccesses.Concat( new[] { server.Access } ) )
					access.Connectors = server.Connectors;
				return server;
			}

			public void Dispose()
			{
				if( this.Connectors != null )
					this.Hosts.Add( this.Connectors );
				foreach( var host in this.Hosts )
					host.PrepareToStop();
				foreach( var host in this.Hosts )
				{
					host.Stop( this.Vault );
					host.Dispose();
				}
				this.Applications?.Dispose();
			}
		}
	}
}
