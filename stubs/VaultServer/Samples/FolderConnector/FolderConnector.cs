// Sample plug-in for the server stand-in: a vault application whose repository connector serves a folder of this
// machine, subfolders as folders and files as single-file documents. Connections are named values in the vault
// (namespace "FolderConnector.Connections": name = connection id, value = the folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.Authentication;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.Extensibility.Terminologies;
using MFNamedValueType = MFilesAPI.MFNamedValueType;

namespace FolderConnector
{
	public class FolderConnectorApplication : ApplicationBase, IAlternateVaultConfigurable
	{
		FolderConnectorService service;
		MFilesAPI.Vault configurationVault;

		public override void Initialize( IOperationContext operationContext, IApplicationContext applicationContext )
		{
			this.service = new FolderConnectorService( applicationContext, () => this.configurationVault );
		}

		public override IEnumerable<IService> Services => new List<IService> { this.service };

		// Run through a GroundLink ground agent, the connections are configured in the local vault it hands in.
		public bool IsAlternateVaultConfigurable => true;

		public void SetConfigurationVault( MFilesAPI.Vault configurationVault ) => this.configurationVault = configurationVault;
	}

	public class FolderConnectorService : MarshalByRefObject, IRepositoryConnectorService, IServiceCustomCommands
	{
		public const string ConnectionsNamespace = "FolderConnector.Connections";

		readonly IApplicationContext context;
		readonly Func<MFilesAPI.Vault> configurationVault;

		public FolderConnectorService( IApplicationContext context, Func<MFilesAPI.Vault> configurationVault )
		{
			this.context = context;
			this.configurationVault = configurationVault;
		}

		public IEnumerable<object> GetServiceSubDomainCommandsAsObjects( string instance ) => new List<object>();

		public Guid Guid => new Guid( "9D4C1E27-6B80-4F35-A2D9-0E7B3C5F1A64" );

		public string Name => "Folder connector";

		Dictionary<string, string> Connections()
		{
			var vault = this.configurationVault() ?? this.context.PermanentVault;
			var values = vault.NamedValueStorageOperations.GetNamedValues( MFNamedValueType.MFSystemAdminConfiguration, ConnectionsNamespace );
			return values.Names.Cast<string>().ToDictionary( name => name, name => (string) values[ name ] );
		}

		public IEnumerable<string> GetRepositoryConnectionIds( IOperationContext operationContext, bool refresh ) => this.Connections().Keys.ToList();

		public IRepositoryConnection CreateRepositoryConnection( IOperationContext operationContext, string connectionId ) =>
			new FolderConnection( connectionId, this.Connections()[ connectionId ] );

		public override object InitializeLifetimeService() => null;
	}

	public class FolderConnection : MarshalByRefObject, IRepositoryConnection, ICustomCrawling
	{
		// Files are documents (object type 0) with their name as the only mapped property (0 = name or title).
		internal const string FileType = "file";

		readonly string id;
		readonly string root;

		public FolderConnection( string id, string root )
		{
			this.id = id;
			this.root = root;
		}

		public RepositoryConnectorDeclaration Declaration => new RepositoryConnectorDeclaration
		{
			DisplayName = "Folder " + this.id,
			AuthenticationMode = ExtensionAuthenticationMode.Anonymous,
			SearchIndexOptions = new SearchIndexOptions
			{
				MetadataIndexingOptions = { Enabled = true }, FiledataIndexingOptions = { Enabled = true }, CombinedIndexingOptions = { Enabled = true },
				SearchEngineOptions = { Engine = SearchEngine.CyviRelFullText },
				ErrorLimitInOneBatch = 20, ReactToChangesInObjects = true,
			},
			ObjectTypes = new List<ObjectTypeDeclaration>
			{
				new ObjectTypeDeclaration
				{
					ExternalType = FileType, ObjectTypeId = 0,
					Properties = new List<PropertyDeclaration> { new PropertyDeclaration { ExternalProperty = "name", PropertyDefId = 0 } },
				},
			},
		};

		public bool CanOpenSessions => Directory.Exists( this.root );

		// The connection's icon is the system's application icon.
		public const string IconId = "folder";

		public ConnectionInfo GetConnectionInfo() => new ConnectionInfo( FolderSession.RootId, IconId );

		public RepositoryIcon GetConnectionIcon() => new RepositoryIcon { IconId = IconId, Icon = (System.Drawing.Icon) System.Drawing.SystemIcons.Application.Clone() };

		// The folder needs no sign-in: one anonymous authentication for every purpose.
		public AuthenticationInfoCollection GetSupportedAuthentications( AuthenticationReason reason ) =>
			new AuthenticationInfoCollection { new AuthenticationInfo { Name = "anonymous", ProviderName = "anonymous", IsDefault = true } };

		public ITerminology GetTerminology( AuthenticationData authenticationData ) => null;

		public IRepositorySession Open( RepositorySessionInformation sessionInformation ) => new FolderSession( this.root );

		// The server's own folder crawler makes the full crawls; the changes after one come from the delta crawler.
		public bool IsCrawlingAllowed( string connectionId ) => true;

		public IFullCrawler CreateFullCrawler( RepositorySessionInformation sessionInformation ) => null;

		public IDeltaCrawler CreateDeltaCrawler( RepositorySessionInformation sessionInformation ) => new FolderDeltaCrawler( new FolderSession( this.root ) );

		public override object InitializeLifetimeService() => null;
	}

	/// <summary>
	/// Finds the files written after its position, a last write time in ticks. Removals are left to the full crawls.
	/// </summary>
	public class FolderDeltaCrawler : MarshalByRefObject, IDeltaCrawler
	{
		readonly FolderSession session;
		long position;

		public FolderDeltaCrawler( FolderSession session )
		{
			this.session = session;
		}

		public override object InitializeLifetimeService() => null;

		IEnumerable<ObjectVersionIdentity> Changed() => this.session.AllFiles().Where( f => f.SortKey > this.position );

		public bool HasMoreObjects => this.Changed().Any();

		public bool CanReturnRemovedObjects => false;

		public CrawlerResponse GetNextBatch( int preferredBatchSize )
		{
			var changed = this.Changed().OrderBy( f => f.SortKey ).ToList();
			var batch = changed.Take( preferredBatchSize ).ToList();
			if( batch.Any() )
				this.position = batch.Last().SortKey;
			bool more = changed.Skip( batch.Count ).Any( f => f.SortKey > this.position );
			return new CrawlerResponse
			{
				Iteration = CrawlerResponse.CrawlerIteration.DeltaIteration,
				NewAndModifiedObjects = batch,
				MoreDataAvailable = more ? CrawlerResponse.DataAvailability.Available : CrawlerResponse.DataAvailability.NotSet,
			};
		}

		public bool MoveToPosition( string position ) => long.TryParse( position, out this.position );

		public string GetCurrentPositionAsString() => this.position.ToString();

		public void MoveToFirstPosition() => this.position = 0;

		public void MoveToLatestPosition() => this.position = this.session.AllFiles().Select( f => f.SortKey ).DefaultIfEmpty( 0 ).Max();

		public void Dispose() { }
	}

	/// <summary>
	/// A session over the folder: folder ids and object ids are paths relative to the root ("." is the root),
	/// a file's version is its last write time.
	/// </summary>
	public class FolderSession : MarshalByRefObject, IRepositorySession, IFolderSource, IObjectSource, IObjectController
	{
		public const string RootId = ".";

		// Deleted files wait under this folder of the root until undeleted; a lock is a marker file beside the file.
		const string DeletedFolder = ".deleted";
		const string LockSuffix = ".lock";

		readonly string root;

		public FolderSession( string root )
		{
			this.root = root;
		}

		public override object InitializeLifetimeService() => null;

		string FullPath( string relative ) => relative == RootId ? this.root : Path.Combine( this.root, relative.Replace( '/', Path.DirectorySeparatorChar ) );

		string Relative( string full ) => full.Substring( this.root.Length ).TrimStart( Path.DirectorySeparatorChar ).Replace( Path.DirectorySeparatorChar, '/' );

		static string ParentOf( string relative ) => relative.Contains( "/" ) ? relative.Substring( 0, relative.LastIndexOf( '/' ) ) : RootId;

		ObjectVersionIdentity VersionOf( string relative )
		{
			string path = File.Exists( this.FullPath( relative ) ) ? this.FullPath( relative ) : this.DeletedPath( relative );
			long ticks = File.GetLastWriteTimeUtc( path ).Ticks;
			return new ObjectVersionIdentity( FolderConnection.FileType, relative, ticks.ToString(), ticks );
		}

		// Every file of the repository with its version, but the deleted ones and the lock markers.
		internal IEnumerable<ObjectVersionIdentity> AllFiles() =>
			Directory.GetFiles( this.root, "*", SearchOption.AllDirectories ).Select( this.Relative )
				.Where( f => !f.EndsWith( LockSuffix ) && !f.StartsWith( DeletedFolder + "/" ) ).Select( this.VersionOf );

		string DeletedPath( string relative ) => Path.Combine( this.root, DeletedFolder, relative.Replace( '/', Path.DirectorySeparatorChar ) );

		ObjectVersionData DataOf( string relative )
		{
			bool deleted = !File.Exists( this.FullPath( relative ) ) && File.Exists( this.DeletedPath( relative ) );
			var info = new FileInfo( deleted ? this.DeletedPath( relative ) : this.FullPath( relative ) );
			var identity = this.VersionOf( relative );
			return new ObjectVersionData( identity )
			{
				ObjectVersionInfo = new ObjectVersionInfo
				{
					Identity = identity,
					Type = FolderConnection.FileType,
					Name = Path.GetFileNameWithoutExtension( info.Name ),
					ParentFolderId = new FolderIdentity( ParentOf( relative ) ),
					CreatedAt = info.CreationTimeUtc,
					ModifiedAt = info.LastWriteTimeUtc,
					IsDeleted = deleted,
					DeletedAt = deleted ? info.LastWriteTimeUtc : (DateTime?) null,
					FileContainerType = FileContainerType.Container,
					Files = new List<ObjectFileInfo>
					{
						new ObjectFileInfo
						{
							Identity = new FileVersionIdentity( relative, identity.VersionId, identity.SortKey ),
							Name = info.Name, Size = info.Length, CreatedAt = info.CreationTimeUtc, ModifiedAt = info.LastWriteTimeUtc,
						},
					},
				},
				Properties = new PropertyValueCollection { new TextPropertyValue( "name", Path.GetFileNameWithoutExtension( info.Name ) ) },
				Location = new Location { Path = PathOf( ParentOf( relative ) ) },
				IndexingInfo = new IndexingInfo { LastChange = info.LastWriteTimeUtc },
			};
		}

		// The path of a folder: the folders from the root down to it.
		static RepositoryPath PathOf( string relative )
		{
			bool isRoot = relative == RootId || relative.Length == 0;
			var path = new RepositoryPath { DisplayName = isRoot ? "/" : "/" + relative };
			path.Folders.Add( new FolderIdentity( RootId ) );
			if( !isRoot )
			{
				var parts = relative.Split( '/' );
				for( int i = 1; i <= parts.Length; i++ )
					path.Folders.Add( new FolderIdentity( string.Join( "/", parts.Take( i ) ) ) );
			}
			return path;
		}

		FolderData FolderDataOf( string relative ) => new FolderData( new FolderIdentity( relative ) )
		{
			IsRoot = relative == RootId,
			FolderInfo = new FolderInfo
			{
				Identity = new FolderIdentity( relative ), IsRoot = relative == RootId, Path = PathOf( relative ),
				Name = relative == RootId ? "" : Path.GetFileName( this.FullPath( relative ) ),
			},
		};

		#region IFolderSource

		public FolderContents GetFolderContents( FolderIdentity folder, HostFolderContentsRequest contentsRequest,
			HostObjectVersionDataRequest objectDataRequest, HostFolderDataRequest folderDataRequest )
		{
			string path = this.FullPath( folder.Id );
			if( !Directory.Exists( path ) )
				throw new DirectoryNotFoundException( folder.Id );
			return new FolderContents(
				Directory.GetFiles( path ).Where( f => !f.EndsWith( LockSuffix ) ).OrderBy( f => f ).Select( f => this.DataOf( this.Relative( f ) ) ),
				Directory.GetDirectories( path ).Where( d => Path.GetFileName( d ) != DeletedFolder ).OrderBy( d => d ).Select( d => this.FolderDataOf( this.Relative( d ) ) ) );
		}

		public IEnumerable<FolderDataResponse> GetFolderData( IReadOnlyList<FolderIdentity> folders, HostFolderDataRequest request ) =>
			folders.Select( f => Directory.Exists( this.FullPath( f.Id ) )
				? new FolderDataResponse( f, this.FolderDataOf( f.Id ) )
				: new FolderDataResponse( f, new ErrorInfo( ErrorType.NotFound ) ) ).ToList();

		public IEnumerable<Location> GetFoldersAsLocations( List<FolderIdentity> folders ) =>
			folders.Select( f => new Location { Path = PathOf( f.Id ) } ).ToList();

		#endregion

		#region IObjectSource

		public IEnumerable<ObjectVersionDataResponse> GetObjectData( IReadOnlyList<ObjectVersionIdentity> objects, HostObjectVersionDataRequest request ) =>
			objects.Select( o => File.Exists( this.FullPath( o.Id ) ) || File.Exists( this.DeletedPath( o.Id ) )
				? new ObjectVersionDataResponse( o, this.DataOf( o.Id ) )
				: new ObjectVersionDataResponse( o, ErrorType.ObjectRemoved ) ).ToList();

		public IEnumerable<VersionVisibilityCheckResponse> GetVersionVisibilityToUser( IReadOnlyList<ObjectVersionIdentity> objects ) =>
			objects.Select( o => File.Exists( this.FullPath( o.Id ) ) || File.Exists( this.DeletedPath( o.Id ) )
				? VersionVisibilityCheckResponse.CreateVisible( o, this.VersionOf( o.Id ) )
				: VersionVisibilityCheckResponse.CreateObjectNotVisible( o ) ).ToList();

		#endregion

		#region IObjectController

		// Runs an operation on each object and answers with the objects' new data.
		ObjectOperationResult ForEach( List<ObjectVersionIdentity> objects, Action<string> operation )
		{
			var results = new List<UpdatedObjectVersionDataResponse>();
			foreach( var o in objects )
			{
				operation( o.Id );
				results.Add( new UpdatedObjectVersionDataResponse( o, this.DataOf( o.Id ) ) );
			}
			return new ObjectOperationResult( results, null );
		}

		public ObjectOperationResult DeleteObjects( List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request ) =>
			this.ForEach( objects, id =>
			{
				Directory.CreateDirectory( Path.GetDirectoryName( this.DeletedPath( id ) ) );
				File.Move( this.FullPath( id ), this.DeletedPath( id ) );
			} );

		public ObjectOperationResult UndeleteObjects( List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request ) =>
			this.ForEach( objects, id => File.Move( this.DeletedPath( id ), this.FullPath( id ) ) );

		public ObjectOperationResult DestroyObjects( List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request )
		{
			foreach( var o in objects )
				File.Delete( File.Exists( this.FullPath( o.Id ) ) ? this.FullPath( o.Id ) : this.DeletedPath( o.Id ) );
			return new ObjectOperationResult( objects.Select( o => new UpdatedObjectVersionDataResponse( o, new ErrorInfo( ErrorType.ObjectRemoved ) ) ), null );
		}

		public ObjectOperationResult CheckOut( List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request ) =>
			this.ForEach( objects, id => File.WriteAllText( this.FullPath( id ) + LockSuffix, Environment.UserName ) );

		public ObjectOperationResult CheckIn( List<ObjectVersionIdentity> objects, bool cancellable, HostObjectVersionDataRequest request ) =>
			this.ForEach( objects, id => File.Delete( this.FullPath( id ) + LockSuffix ) );

		public ObjectOperationResult UndoCheckout( List<ObjectVersionIdentity> objects, bool force, bool cancellable, HostObjectVersionDataRequest request ) =>
			this.ForEach( objects, id => File.Delete( this.FullPath( id ) + LockSuffix ) );

		public bool VerifyCheckedOut( List<ObjectVersionIdentity> objects ) => objects.All( o => File.Exists( this.FullPath( o.Id ) + LockSuffix ) );

		public ObjectVersionData RenameObject( ObjectVersionIdentity objectVersion, string newName, HostObjectVersionDataRequest request )
		{
			string renamed = ( ParentOf( objectVersion.Id ) == RootId ? "" : ParentOf( objectVersion.Id ) + "/" ) + newName + Path.GetExtension( objectVersion.Id );
			File.Move( this.FullPath( objectVersion.Id ), this.FullPath( renamed ) );
			return this.DataOf( renamed );
		}

		public ObjectVersionData RenameFile( ObjectVersionIdentity objectVersion, FileVersionIdentity fileVersion, string newName, string newExtension,
			HostObjectVersionDataRequest request ) => this.RenameObject( objectVersion, newName, request );

		public ObjectVersionIdentity UploadFile( ObjectVersionIdentity objectVersion, FileVersionIdentity fileVersion, Stream content )
		{
			using( var target = File.Create( this.FullPath( objectVersion.Id ) ) )
				content.CopyTo( target );
			return this.VersionOf( objectVersion.Id );
		}

		#endregion

		#region IRepositorySession

		public void Ping() { }

		public UserData GetCurrentUserData( HostUserDataRequest request ) =>
			new UserData( new UserIdentity( Environment.UserName ) ) { UserInfo = new UserInfo { UserName = Environment.UserName } };

		public FileContent DownloadFile( ObjectIdentity objectIdentity, FileVersionIdentity fileVersionIdentity, RequestPart objectVersionInfoRequest )
		{
			string path = this.FullPath( objectIdentity.Id );
			return new FileContent( new FileContentInfo
			{
				Content = File.OpenRead( path ), Size = new FileInfo( path ).Length, CanSeek = true,
				ObjectVersion = this.DataOf( objectIdentity.Id ).ObjectVersionInfo,
			} );
		}

		public IEnumerable<FileAccessCheckResponse> GetFileReadAccessForUser( List<ObjectFileVersionIdentity> fileVersions ) =>
			fileVersions.Select( f => new FileAccessCheckResponse( f, File.Exists( this.FullPath( f.ObjectIdentity.Id ) ) ) ).ToList();

		public IEnumerable<VersionVisibilityCheckResponse> GetVersionVisibilityToUser( List<ObjectVersionIdentity> objectVersions ) =>
			this.GetVersionVisibilityToUser( (IReadOnlyList<ObjectVersionIdentity>) objectVersions );

		#endregion
	}
}
