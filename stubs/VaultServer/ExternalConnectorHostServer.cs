// Stand-in for the native server glue of 020 (CServerVaultDataAccess, CNativeConverter, the server access object):
// the server's side of the managed plug-in host, over the MFilesAPI stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.Common.Types.Acl;
using CyviRel.ExternalConnectorHost;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.IntelligenceServices;
using Acl = CyviRel.Common.Types.Acl;
using LanguageDetectionResult = CyviRel.Common.Types.LanguageDetectionResult;
using PropertyValue = CyviRel.Common.Types.PropertyValue;

namespace VaultServer
{
	/// <summary>
	/// The server's vault data access for the hosted plug-ins: metadata structure, access checks and
	/// notifications, over one vault of the MFilesAPI stand-in.
	/// </summary>
	public class ServerVaultDataAccess : MarshalByRefObject, IServerVaultDataAccess
	{
		public MFilesAPI.Vault Vault { get; }

		// Notifications the server received, in order (indexers, quick indexing, changes, errors).
		public List<string> Notifications { get; } = new List<string>();

		// Extension authentications by (user, special user type, target).
		readonly Dictionary<string, ExtensionAuthenticationResponse> authentications = new Dictionary<string, ExtensionAuthenticationResponse>();

		public ServerVaultDataAccess( MFilesAPI.Vault vault )
		{
			this.Vault = vault;
		}

		public override object InitializeLifetimeService() => null;

		static Exception NotServed( string member ) => new NotSupportedException( "The server stand-in does not serve " + member + "." );

		void Notify( string what )
		{
			lock( this.Notifications )
				this.Notifications.Add( what );
		}

		#region Metadata structure

		public IReadOnlyDictionary<int, PropertyDef> PropertyDefs =>
			this.Vault.PropertyDefOperations.GetPropertyDefs().Cast<MFilesAPI.PropertyDef>().ToDictionary(
				pd => pd.ID, pd => new PropertyDef { ID = pd.ID, Name = pd.Name, Datatype = (DataType) (int) pd.DataType, ValueList = pd.ValueList } );

		public IReadOnlyDictionary<int, Class> Classes =>
			this.Vault.ClassOperations.GetAllObjectClasses().Cast<MFilesAPI.ObjectClass>().ToDictionary(
				c => c.ID, c => new Class { ID = c.ID, ObjectType = c.ObjectType } );

		public IReadOnlyDictionary<int, ObjectTypeBasic> ObjectTypes =>
			this.Vault.ObjectTypeOperations.GetObjectTypes().Cast<MFilesAPI.ObjType>().ToDictionary(
				t => t.ID, t => new ObjectTypeBasic { ID = t.ID, Name = t.NameSingular, ObjectTypeFlags = { CanHaveFiles = t.CanHaveFiles, AllowAdding = t.AllowAdding } } );

		public void ClearMetadataStructureCaches() { }

		public PropertyDef GetPropertyDefinitionInfo( int propertyDef ) => this.PropertyDefs[ propertyDef ];

		public int GetPropertyDefIdByGuid( string guid ) => throw NotServed( nameof( GetPropertyDefIdByGuid ) );
		public int GetPropertyDefIdByAlias( string alias ) => this.Vault.PropertyDefOperations.GetPropertyDefIDByAlias( alias );
		public int GetValueListIdByGuid( string guid ) => throw NotServed( nameof( GetValueListIdByGuid ) );
		public int GetValueListIdByAlias( string alias ) => this.Vault.ValueListOperations.GetValueListIDByAlias( alias );
		public int GetValueListItemByGuid( int valueList, string guid ) => throw NotServed( nameof( GetValueListItemByGuid ) );
		public int GetClassIdByAlias( string alias ) => this.Vault.ClassOperations.GetObjectClassIDByAlias( alias );
		public int GetWorkflowIdByAlias( string alias ) => throw NotServed( nameof( GetWorkflowIdByAlias ) );
		public int GetStateIdByAlias( string alias ) => throw NotServed( nameof( GetStateIdByAlias ) );
		public int GetStateTransitionIdByAlias( string alias ) => throw NotServed( nameof( GetStateTransitionIdByAlias ) );
		public int GetUserGroupIdByAlias( string alias ) => this.Vault.UserGroupOperations.GetUserGroupIDByAlias( alias );

		public ItemInfo GetValueListItem( CallInformation callinfo, int valueList, int propertyDef, int valueListItemId ) =>
			throw NotServed( nameof( GetValueListItem ) );

		public MFilesAPI.UserAccount GetUserAccount( int id ) => this.Vault.UserOperations.GetUserAccount( id );

		#endregion

		#region Access

		// The stand-in server grants what an ACL does not restrict: plug-ins in these jobs run for the vault's own users.
		public bool CheckObjectAccess( CallInformation callInfo, AccessControlList acl, Acl.ObjectAccess requiredAccess ) => true;
		public bool CheckObjectTypeAccess( CallInformation callInfo, AccessControlList acl, Acl.ObjectTypeAccess requiredAccess ) => true;
		public bool CheckPropertyDefAccess( CallInformation callInfo, AccessControlList acl, Acl.PropertyDefAccess requiredAccess ) => true;

		public AccessControlList GetNaclAsAccessControlList( int naclId ) => throw new FileNotFoundException( "Named ACL not found: " + naclId );

		public void GetLicenseDetails( out bool evaluationMode, out bool evaluationExpired, out string serialNumber, out string licenseCode )
		{
			// The stand-in server has no licence.
			evaluationMode = true;
			evaluationExpired = true;
			serialNumber = "";
			licenseCode = "";
		}

		#endregion

		#region Extension authentication

		static string AuthKey( int userId, ExtensionAuthenticationSpecialUserType easut, string target ) => userId + "/" + easut + "/" + target;

		public ExtensionAuthenticationResponse GetExtensionAuthenticationFromUser( CallInformation callInfo, string repositoryId, string extensionDisplayName,
			PluginInfoCollection authPluginConfigurations, bool explicitLogin, out bool denyUserInteraction )
		{
			// No interactive user here.
			denyUserInteraction = true;
			return this.GetExtensionAuthenticationFromCache( callInfo.UserID, callInfo.SpecialUserType, repositoryId, authPluginConfigurations, false, out denyUserInteraction );
		}

		public ExtensionAuthenticationResponse GetExtensionAuthenticationFromCache( int userId, ExtensionAuthenticationSpecialUserType easut, string target,
			PluginInfoCollection authPluginConfigurations, bool removeIfNotSupported, out bool denyUserInteraction )
		{
			denyUserInteraction = true;
			lock( this.authentications )
				return this.authentications.TryGetValue( AuthKey( userId, easut, target ), out var r ) ? r : null;
		}

		public bool IsExtensionAuthenticationSet( CallInformation callInfo, ExtensionAuthenticationSpecialUserType easut, string target )
		{
			lock( this.authentications )
				return this.authentications.ContainsKey( AuthKey( callInfo.UserID, easut, target ) );
		}

		public bool AddOrUpdateExtensionAuthentication( int userId, ExtensionAuthenticationSpecialUserType easut, string system, string userLoginAccount,
			ExtensionAuthenticationResponse earData )
		{
			lock( this.authentications )
				this.authentications[ AuthKey( userId, easut, system ) ] = earData;
			return true;
		}

		public bool RemoveExtensionAuthentication( int userId, ExtensionAuthenticationSpecialUserType easut, string system )
		{
			lock( this.authentications )
				return this.authentications.Remove( AuthKey( userId, easut, system ) );
		}

		#endregion

		#region Notifications from the host

		public void NotifyIndexers( IndexInfo indexInfo, IndexerEventType eventType ) => this.Notify( "indexers: " + eventType );
		// The objects the server is to index quickly, as it keeps them until it asks the host for their indexing data.
		public List<ExternalQuickIndexingObject> QuickIndexingModified { get; } = new List<ExternalQuickIndexingObject>();
		public List<ExternalQuickIndexingObject> QuickIndexingDestroyed { get; } = new List<ExternalQuickIndexingObject>();

		public void QuickIndexModifications( List<ExternalQuickIndexingObject> modifiedObjects, List<ExternalQuickIndexingObject> destroyedObjects )
		{
			lock( this.Notifications )
			{
				this.QuickIndexingModified.AddRange( modifiedObjects );
				this.QuickIndexingDestroyed.AddRange( destroyedObjects );
			}
			this.Notify( "quick indexing: " + modifiedObjects.Count + " modified, " + destroyedObjects.Count + " destroyed" );
		}
		public void NotifyObjectChangedInRepository( List<ObjID> changedIdentities ) => this.Notify( "changed: " + changedIdentities.Count );
		public void NotifyIndexingOptionsChange( CallInformation callInfo, string connectionId ) => this.Notify( "indexing options: " + connectionId );
		public void NotifyVaultStructureChange() => this.Notify( "structure changed" );
		public void RequestObjectIndexerStateReset( string indexerId ) => this.Notify( "indexer reset: " + indexerId );
		public void RequestRefreshObjectIndexers() => this.Notify( "indexers refresh" );
		public void RequestObjectIndexerRefreshAndReset( List<string> indexerIds ) => this.Notify( "indexers refresh and reset: " + string.Join( ",", indexerIds ) );
		public void RequestVaultApplicationRestart() => this.Notify( "application restart" );
		public void SendExtensionMethodExecutedMessage( string info ) => this.Notify( "extension method: " + info );
		public void ReportException( string authorIdentity, Exception exception, bool reportAsWarning ) =>
			this.Notify( ( reportAsWarning ? "warning: " : "error: " ) + authorIdentity + ": " + exception.Message );
		public void RemoveObjects( CallInformation callinfo, IEnumerable<ObjID> objects ) => this.Notify( "removed: " + objects.Count() );
		public void AssociateUser( CallInformation callinfo, string connectionId, RepositoryAclSubject userIdentity, IEnumerable<RepositoryAclSubject> groupIdentities ) =>
			this.Notify( "user associated: " + connectionId );
		public void UpdateGroups( CallInformation callinfo, string connectionId, IEnumerable<RepositoryUserGroup> groups ) => this.Notify( "groups: " + connectionId );

		public List<RepositoryAclSubject> ResolveRepositoryAclSubjects( CallInformation callInfo, List<RepositoryAclSubject> subjectsToResolve ) => subjectsToResolve;

		#endregion

		#region Files, search and indexing options

		public Dictionary<string, string> GetProviderRegistrations() => new Dictionary<string, string>();

		public string GetVaultApplicationLocalPath( Guid guidVaultApplication ) => AppDomain.CurrentDomain.BaseDirectory;

		public string GetVaultTempFilePath() => Path.GetTempPath();

		public string GetFilePathOfUploadSession( CallInformation callinfo, int uploadSession ) => throw NotServed( nameof( GetFilePathOfUploadSession ) );

		public string GetTextContentForFile( string filePath, int maxLength, bool extractContainers )
		{
			string text = File.ReadAllText( filePath );
			return text.Length > maxLength ? text.Substring( 0, maxLength ) : text;
		}

		public LanguageDetectionResult DetectTextLanguageForFile( string fileContent ) => throw NotServed( nameof( DetectTextLanguageForFile ) );

		public List<ItemSearchResult> SearchForItems( CallInformation callinfo, List<ItemSearchParameters> searchedStrings ) => throw NotServed( nameof( SearchForItems ) );

		public SearchResultsItemCollection SearchForObjectsById( CallInformation callinfo, IEnumerable<ObjID> objects ) => new SearchResultsItemCollection();

		// The server's search index configuration: each connection is indexed for metadata, file data and combined.
		public RepositoryIndexerOptionsCollection GetIndexOptionsForRepositories( List<RepositoryConnection> connections )
		{
			var options = new RepositoryIndexerOptionsCollection();
			foreach( var connection in connections )
				foreach( var dataType in new[] { IndexedDataType.Metadata, IndexedDataType.FileData, IndexedDataType.Combined } )
					options.Add( new RepositoryIndexerOptions
					{
						IndexInfo = new IndexInfo { ExternalRepository = connection.Id, IndexedDataType = dataType },
						ConfigurationNameCbn = "Default",
						// The vault's search engine: an IDOL server on this machine (the indexers hand their results to the server).
						SearchEngineOptions = new CyviRel.Common.Types.SearchEngineOptions
						{
							Engine = CyviRel.Common.Types.SearchEngine.Idol,
							EngineSpecificOptions = new CyviRel.Common.Types.SearchEngineOptions.EngineOptions(
								new CyviRel.Common.Types.IdolOptions { IDOLServerHost = "127.0.0.1", IDOLServerIndexingPort = 9001, IDOLServerACIPort = 9000, ImportOriginalEncodingForANSI = "UTF8" } ),
						},
						IndexJobBatchSize = 100,
						PartitioningRule = new IndexerPartitioningRule { PartitioningMode = IndexerPartitioningMode.VaultPartitionCount, PartitionCount = 1 },
					} );
			return options;
		}

		public TypedValue ConvertTypedValueFromApiToCommon( MFilesAPI.TypedValue tv ) => throw NotServed( nameof( ConvertTypedValueFromApiToCommon ) );
		public MFilesAPI.PropertyValue ConvertPropertyValueFromCommonToApi( PropertyValue pv ) => throw NotServed( nameof( ConvertPropertyValueFromCommonToApi ) );

		#endregion

		#region GroundLink over the server's own endpoint (not served: the jobs use the dedicated gRPC server)

		public void ActivateGroundLinkListener() => throw NotServed( nameof( ActivateGroundLinkListener ) );
		public void DeactivateGroundLinkListener() { }
		public void SendGroundLinkMessage( uint connectionId, byte[] messageData ) => throw NotServed( nameof( SendGroundLinkMessage ) );
		public void CloseGroundLinkConnection( uint connectionId ) { }

		#endregion
	}

	/// <summary>
	/// The server operations a vault application may call (IServerAccess), forwarded to the hosts as the server does.
	/// </summary>
	public class ServerAccess : MarshalByRefObject, IServerAccess, IRepositoryConnectorAccess, IIntelligenceServiceAccess, IApplicationExtensionAccess
	{
		readonly ServerVaultDataAccess dataAccess;

		// The repository connector host, once started.
		public RepositoryConnectorHost Connectors { get; set; }

		// The application this access was handed to (null for the hosts' own access).
		public CyviRel.ExternalConnectorHost.ApplicationHosting.VaultApplicationInfo Application { get; set; }

		public ServerAccess( ServerVaultDataAccess dataAccess )
		{
			this.dataAccess = dataAccess;
		}

		public override object InitializeLifetimeService() => null;

		public IApplicationExtensionAccess ApplicationExtensions => this;
		public IRepositoryConnectorAccess RepositoryConnectors => this;
		public IIntelligenceServiceAccess IntelligenceServices => this;

		public void RequestVaultApplicationRestart() => this.dataAccess.RequestVaultApplicationRestart();

		public void NotifyVaultStructureChange() => this.dataAccess.NotifyVaultStructureChange();

		public void InvalidateRepositoryConnection( IOperationContext operationContext, IRepositoryConnectorService service, string connectionId, bool reconnect ) =>
			this.Connectors.InvalidateConnection( operationContext, service, this.Application, this.Application?.Guid ?? Guid.Empty, connectionId, reconnect );

		public string GetTextContent( string filePath, ContentExtractionOptions options ) => this.dataAccess.GetTextContentForFile( filePath, int.MaxValue, false );

		public CyviRel.Extensibility.IntelligenceServices.LanguageDetectionResult DetectTextLanguage( string text ) =>
			throw new NotSupportedException( "The server stand-in does not detect languages." );

		public IEnumerable<ApplicationExtensionInfo> GetApplicationExtensionInfos( string extensionType ) => new List<ApplicationExtensionInfo>();

		public ApplicationExtension GetApplicationExtension( Guid applicationGuid, string extensionType, string instanceId, object configuration ) =>
			throw new NotSupportedException( "The server stand-in hosts no application extensions." );
	}

	/// <summary>
	/// Converts the server's native ACL entries.
	/// </summary>
	public class NativeConverter : INativeConverter
	{
		public AccessControlList ToAccessControlList( AccessControlEntryCollection aceCollection ) => new AccessControlList { Entries = aceCollection };
	}
}
