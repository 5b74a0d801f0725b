// The server's part for 020: builds the application host, loads a vault application into its own AppDomain,
// starts the repository connector host over it and calls it per request as the server does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost;
using CyviRel.ExternalConnectorHost.ApplicationHosting;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
using CyviRel.Extensibility.Applications;
using MFilesAPI;

namespace VaultServer
{
	public static class ExternalConnectorHostVerb
	{
		const string VaultGuid = "{C9A1B4D2-5E6F-4A7B-8C9D-0E1F2A3B4C5D}";

		// usage: VaultServer connector <folder> [list|object <path>|download <path> <target>|crawl]
		public static int Run( string[] args )
		{
			if( args.Length < 2 )
			{
				Console.Error.WriteLine( "usage: VaultServer connector <folder> [list [<subfolder>]|crawl]" );
				return 2;
			}
			string root = Path.GetFullPath( args[ 1 ] );
			// The server's event log: the hosts' error reports go to stderr.
			System.Diagnostics.Trace.Listeners.Add( new System.Diagnostics.ConsoleTraceListener( true ) );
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
						// The object is found where the user sees it: in its folder's contents, by title.
						string path = args[ 3 ];
						string folderPath = path.Contains( "/" ) ? path.Substring( 0, path.LastIndexOf( '/' ) ) : "";
						var item = server.Connectors.GetFolderContents( ctx, new ExternalRepositoryID( "docs", folderPath ), 0 ).Objects
							.Single( o => o.Title == Path.GetFileNameWithoutExtension( path ) );
						if( action == "show" )
						{
							var flags = new CyviRel.Extensibility.ExternalRepositories.ObjectDataRequestFlags { ObjectInfoRequested = true, PropertyValuesRequested = true };
							var data = server.Connectors.GetObjectData( ctx, flags, flags, new ObjVerCollection { item.ObjVer } ).Single();
							Console.WriteLine( "object " + data.ObjVer.ObjID.RepositoryItemId + " version " + data.ObjVer.Version.RepositoryObjectVersionId );
							foreach( var property in data.Properties )
								Console.WriteLine( "property " + property.PropertyDef + " = " + property.Value.GetDisplayValue() );
							foreach( var file in data.Files )
								Console.WriteLine( "file " + file.Name + " " + file.Size );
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
					default:
						Console.Error.WriteLine( "unknown action: " + action );
						return 2;
				}
			}
		}

		/// <summary>
		/// The server's objects for one vault with the sample folder connector loaded.
		/// </summary>
		public sealed class Server : IDisposable
		{
			public Vault Vault;
			public ServerVaultDataAccess DataAccess;
			public ApplicationHost Applications;
			public RepositoryConnectorHost Connectors;

			public static CallInformation User( int id ) => new CallInformation { UserID = id, SpecialUserType = ExtensionAuthenticationSpecialUserType.Normal };

			public static Server Start( string connectionId, string root )
			{
				var app = new MFilesServerApplicationClass();
				var vault = app.LogInAsUserToVaultEx( VaultGuid, null, MFAuthType.MFAuthTypeSpecificMFilesUser, "admin", "admin", "" );

				// The administrator configures the connection: its id and the folder it serves.
				var values = new NamedValues();
				values[ connectionId ] = root;
				vault.NamedValueStorageOperations.SetNamedValues( MFNamedValueType.MFSystemAdminConfiguration, "FolderConnector.Connections", values );

				var server = new Server { Vault = vault, DataAccess = new ServerVaultDataAccess( vault ) };
				var systemUsers = new[]
				{
					new CallInformation { UserID = -101, SpecialUserType = ExtensionAuthenticationSpecialUserType.Background },
					new CallInformation { UserID = -102, SpecialUserType = ExtensionAuthenticationSpecialUserType.Permissions },
				};
				server.Applications = new ApplicationHost( server.DataAccess, new ProviderErrorReporting(), systemUsers );

				// The sample plug-ins are built beside the server.
				string baseDir = Path.GetDirectoryName( typeof( Server ).Assembly.Location );
				var info = new VaultApplicationInfo( new Guid( "8C0B7F4E-2D1A-4E55-9E3B-6A0F1C2D3E4F" ), "Folder connector", "1.0", "Sample folder connector",
					"VaultServer", Path.Combine( baseDir, "FolderConnector.dll" ), "FolderConnector.FolderConnectorApplication", baseDir, Path.GetTempPath(), null );
				var services = server.Applications.LoadApplication( info, vault, new ServerAccess( server.DataAccess ), new OperationContext { TransactionVault = vault } );

				server.Connectors = new RepositoryConnectorHost( server.Applications );
				server.Connectors.Start( vault, new NativeConverter(), server.Applications, services );
				return server;
			}

			public void Dispose()
			{
				this.Connectors?.PrepareToStop();
				this.Connectors?.Stop( this.Vault );
				this.Connectors?.Dispose();
				this.Applications?.Dispose();
			}
		}
	}
}
