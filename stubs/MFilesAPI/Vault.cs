// Stand-in for the document server's COM API (MFilesAPI): a logged-in vault session; clones share the vault and the session.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MFilesAPI
{
	public interface IVault
	{
		string GetGUID();
		void LogOutSilent();
	}

	internal class SessionState
	{
		public bool LoggedIn = true;
		public string ID;

		// The ID names the vault and the user and is signed with a key from the seed file, so that another process
		// serving the same seed can resume the session (GroundLink); Base64, as callers turn it into bytes. The signature is
		// cut to 16 bytes, so the ID (72 characters) fits where the site uses it as its session ID (at most 80).
		internal static string NewID( VaultStore store, int userID )
		{
			var data = new List<byte>( Guid.Parse( store.Guid ).ToByteArray() );
			data.AddRange( BitConverter.GetBytes( userID ) );
			data.AddRange( Guid.NewGuid().ToByteArray() );
			data.AddRange( Sign( data.ToArray() ) );
			return Convert.ToBase64String( data.ToArray() );
		}

		static byte[] Sign( byte[] data )
		{
			using( var hmac = new System.Security.Cryptography.HMACSHA256( ServerStore.Instance.SeedKey ) )
				return hmac.ComputeHash( data ).Take( 16 ).ToArray();
		}

		// The vault and user that a signed session ID names.
		internal static bool TryRead( byte[] id, out Guid vault, out int userID )
		{
			vault = Guid.Empty;
			userID = 0;
			if( id == null || id.Length != 36 + 16 || !Sign( id.Take( 36 ).ToArray() ).SequenceEqual( id.Skip( 36 ) ) )
				return false;
			vault = new Guid( id.Take( 16 ).ToArray() );
			userID = BitConverter.ToInt32( id, 16 );
			return true;
		}
	}

	public class Vault : MarshalByRefObject, IVault
	{
		// Sessions that another connection may resume, by LoginSessionID.
		internal static readonly Dictionary<string, Vault> Sessions = new Dictionary<string, Vault>();

		internal VaultStore Store;
		internal SessionInfo Info;
		internal SessionState Session;
		internal UserAccount User;
		internal MFilesServerApplication Application;
		internal IServerDataPushSink PushSink;

		public Vault() { }

		internal static Vault Open( VaultStore store, MFilesServerApplication application, UserAccount user )
		{
			var login = application.Login.Account;
			var vault = new Vault { Store = store, Session = new SessionState { ID = SessionState.NewID( store, user.ID ) }, User = user, Application = application };
			bool full = ( user.VaultRoles & MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl ) != 0;
			vault.Info = new SessionInfo
			{
				UserID = user.ID, AccountName = login.AccountName, VaultGUID = store.Guid, AuthenticationType = application.AuthType,
				LocalComputerName = application.LocalComputerName, InternalUser = user.InternalUser, CanCreateObjects = true,
				CanForceUndoCheckout = full, CanSeeAllObjects = full, CanSeeDeletedObjects = full, CanManageCommonViews = full,
				CanManageCommonUISettings = full, CanManageTraditionalFolders = full, CanMaterializeViews = full, FullControl = full, Store = store
			};
			lock( Sessions )
				Sessions[ vault.Session.ID ] = vault;
			return vault;
		}

		// Throws unless the session is open; every operation goes through here.
		internal VaultStore Check()
		{
			if( Store == null || !Session.LoggedIn )
				throw Errors.Error( Errors.InvalidSession, "The session is not valid. Log in to the vault." );
			return Store;
		}

		public void CloneFrom( Vault vault )
		{
			Store = vault.Store;
			Info = vault.Info;
			Session = vault.Session;
			User = vault.User;
			Application = vault.Application;
		}

		// Joins a session that is still open, by its LoginSessionID (also one that another process opened).
		public void LoginWithExistingSession( string sessionID )
		{
			byte[] session = null;
			try { session = Convert.FromBase64String( sessionID ?? "" ); }
			catch( FormatException ) { }
			CloneFrom( new MFilesServerApplication().ConnectWithExistingVaultSession( session, "", "", "", false ) );
		}

		public Vault CloneForParallelActivity()
		{
			var clone = new Vault();
			clone.CloneFrom( this );
			return clone;
		}

		public bool LoggedIn { get { return Session != null && Session.LoggedIn; } }
		public bool ReadOnlyAccess { get { return false; } }
		public string Name { get { return Check().Name; } }
		public string LoginSessionID { get { Check(); return Session.ID; } }
		public int CurrentLoggedInUserID { get { Check(); return Info.UserID; } }
		public SessionInfo SessionInfo { get { Check(); return Info; } }

		public string GetGUID() { return Check().Guid; }

		public void LogOutSilent()
		{
			if( Session == null )
				return;
			Session.LoggedIn = false;
			lock( Sessions )
				Sessions.Remove( Session.ID );
		}

		public void TestConnectionToVault() { Check(); }

		// Hands the session over to another connection; the caller resumes it with ConnectWithExistingVaultSession.
		public string DetachSession() { Check(); return Session.ID; }

		public void DisconnectDevice( string deviceToken ) { Check(); }

		public void ChangePassword( string oldPassword, string newPassword )
		{
			Check();
			var login = ServerStore.Instance.Login( Info.AccountName, oldPassword, Application.Login.Account.AccountType );
			login.Password = newPassword ?? "";
		}

		public string GetMFilesURLForVaultRoot() { return "m-files://show/" + Check().Guid.Trim( '{', '}' ) + "/"; }

		public int GetMetadataStructureVersionID() { return Check().MetadataStructureVersion; }

		public int GetMetadataStructureItemIDByAlias( MFMetadataStructureItem item, string alias, bool unused )
		{
			return Check().AliasToID( item, alias );
		}

		public MFilesVersion GetServerVersionOfVault() { Check(); return ServerStore.Instance.Version; }

		public LicenseStatus GetServerLicenseStatus() { Check(); return new LicenseStatus(); }

		// The servers that serve this vault: the stand-in is one server.
		public VaultServerAttachments GetVaultServerAttachments()
		{
			var result = new VaultServerAttachments();
			result.Add( -1, Environment.MachineName );
			return result;
		}

		public Languages VaultLanguages
		{
			get
			{
				Check();
				var result = new Languages();
				result.Add( -1, new Language { ID = 0, Name = "English", LanguageCode = "en" } );
				return result;
			}
		}

		public VaultObjectOperations ObjectOperations { get { return new VaultObjectOperations( this ); } }
		public VaultObjectFileOperations ObjectFileOperations { get { return new VaultObjectFileOperations( this ); } }
		public VaultObjectPropertyOperations ObjectPropertyOperations { get { return new VaultObjectPropertyOperations( this ); } }
		public VaultObjectSearchOperations ObjectSearchOperations { get { return new VaultObjectSearchOperations( this ); } }
		public VaultObjectTypeOperations ObjectTypeOperations { get { return new VaultObjectTypeOperations( this ); } }
		public VaultClassOperations ClassOperations { get { return new VaultClassOperations( this ); } }
		public VaultClassGroupOperations ClassGroupOperations { get { return new VaultClassGroupOperations( this ); } }
		public VaultPropertyDefOperations PropertyDefOperations { get { return new VaultPropertyDefOperations( this ); } }
		public VaultValueListOperations ValueListOperations { get { return new VaultValueListOperations( this ); } }
		public VaultValueListItemOperations ValueListItemOperations { get { return new VaultValueListItemOperations( this ); } }
		public VaultWorkflowOperations WorkflowOperations { get { return new VaultWorkflowOperations( this ); } }
		public VaultNamedACLOperations NamedACLOperations { get { return new VaultNamedACLOperations( this ); } }
		public VaultViewOperations ViewOperations { get { return new VaultViewOperations( this ); } }
		public VaultUserOperations UserOperations { get { return new VaultUserOperations( this ); } }
		public VaultUserOperationsEx UserOperationsEx { get { return new VaultUserOperationsEx( this ); } }
		public VaultUserGroupOperations UserGroupOperations { get { return new VaultUserGroupOperations( this ); } }
		public VaultLoginAccountOperations LoginAccountOperations { get { Check(); return new VaultLoginAccountOperations( Application, this ); } }
		public VaultUserSettingOperations UserSettingOperations { get { return new VaultUserSettingOperations( this ); } }
		public VaultNamedValueStorageOperations NamedValueStorageOperations { get { return new VaultNamedValueStorageOperations( this ); } }
		public VaultSharedLinkOperations SharedLinkOperations { get { return new VaultSharedLinkOperations( this ); } }
		public VaultDataSetOperations DataSetOperations { get { return new VaultDataSetOperations( this ); } }
		public VaultDocumentComparisonOperations DocumentComparisonOperations { get { return new VaultDocumentComparisonOperations( this ); } }
		public VaultExtensionMethodOperations ExtensionMethodOperations { get { return new VaultExtensionMethodOperations( this ); } }
		public VaultExtensionAuthenticationOperations ExtensionAuthenticationOperations { get { return new VaultExtensionAuthenticationOperations( this ); } }
		public VaultExternalObjectOperations ExternalObjectOperations { get { return new VaultExternalObjectOperations( this ); } }
		public VaultNotificationOperations NotificationOperations { get { return new VaultNotificationOperations( this ); } }
		public VaultCustomApplicationManagementOperations CustomApplicationManagementOperations { get { return new VaultCustomApplicationManagementOperations( this ); } }
		public VaultServerDataPushOperations ServerDataPushOperations { get { return new VaultServerDataPushOperations( this ); } }
		public VaultAutomaticMetadataOperations AutomaticMetadataOperations { get { return new VaultAutomaticMetadataOperations( this ); } }
	}

	public class VaultClass : Vault { }

	// Base of the operation objects that hang off a vault session.
	public abstract class VaultOperationsBase : MarshalByRefObject
	{
		internal readonly Vault vault;

		internal VaultOperationsBase( Vault vault ) { this.vault = vault; }

		internal VaultStore Store { get { return vault.Check(); } }
		internal int UserID { get { return vault.Info.UserID; } }
	}

	[Serializable]
	public class SessionInfo
	{
		[NonSerialized] internal VaultStore Store;
		internal bool FullControl;

		public int UserID { get; internal set; }
		public string AccountName { get; internal set; } = "";
		public string VaultGUID { get; internal set; } = "";
		public string LoginHint { get { return AccountName; } }
		public string LocalComputerName { get; internal set; } = "";
		public MFAuthType AuthenticationType { get; internal set; }
		public MFACLMode ACLMode { get { return MFACLMode.MFACLModeSimple; } }
		public bool InternalUser { get; internal set; }
		public bool LicenseAllowsModifications { get { return !new LicenseStatus().Expired; } }
		public bool CanCreateObjects { get; internal set; }
		public bool CanForceUndoCheckout { get; internal set; }
		public bool CanSeeAllObjects { get; internal set; }
		public bool CanSeeDeletedObjects { get; internal set; }
		public bool CanManageCommonViews { get; internal set; }
		public bool CanManageCommonUISettings { get; internal set; }
		public bool CanManageTraditionalFolders { get; internal set; }
		public bool CanMaterializeViews { get; internal set; }
		public bool AutomaticMetadataEnabled { get { return false; } }
		public ServerVaultCapabilities ServerVaultCapabilities { get { return new ServerVaultCapabilities(); } }

		public bool CheckObjectAccess( AccessControlList acl, MFObjectAccess access ) { return Store.Allows( acl, UserID, access ); }

		public bool CheckPropertyDefAccess( AccessControlList acl, MFPropertyDefAccess access )
		{
			return Store.Allows( acl, UserID, access == MFPropertyDefAccess.MFPropertyDefAccessRead ? MFObjectAccess.MFObjectAccessRead : MFObjectAccess.MFObjectAccessEdit );
		}

		public bool CheckObjectTypeAccess( AccessControlList acl, MFObjectTypeAccess access )
		{
			return Store.Allows( acl, UserID, access == MFObjectTypeAccess.MFObjectTypeAccessSeeObjects ? MFObjectAccess.MFObjectAccessRead : MFObjectAccess.MFObjectAccessEdit );
		}

		public bool CheckVaultAccess( MFVaultAccess access ) { return FullControl; }

		// The stand-in server keeps no substitutes: a user substitutes only for itself.
		public bool IsLoggedOnUserSubstituteOfUser( int userID ) { return userID == UserID; }
	}

	[Serializable]
	public class Language
	{
		public int ID { get; internal set; }
		internal string Name { get; set; }
		public string LanguageCode { get; internal set; }
	}

	// What the stand-in server supports: the features it implements answer true.
	[Serializable]
	public class ServerVaultCapabilities
	{
		public bool SettingsManagerSupported { get { return true; } }
		public bool VaultLoginAccountsSupported { get { return true; } }
		public bool PublicLinkSharingSupported { get { return true; } }
		public bool LatestVersionPublicLinkSharingSupported { get { return true; } }
		public bool WebUserInterfaceSupported { get { return true; } }
		public bool NamedValueStorageConflictDetectionSupported { get { return false; } }
		public bool ApplicationTaskQueueSupported { get { return false; } }
		public bool AsyncModifyObjectClassSupported { get { return false; } }
		public bool AsyncNACLChangePropagationSupported { get { return false; } }
		public bool AsyncTasksRetrievalSupported { get { return false; } }
		public bool AutomaticMetadataSupported { get { return false; } }
		public bool ClientHttpApiSupported { get { return false; } }
		public bool DetectTextLanguageSupported { get { return false; } }
		public bool EmbeddingToGoogleGSuiteSupported { get { return false; } }
		public bool EmbeddingToSalesforceSupported { get { return false; } }
		public bool EmbeddingToSharePointSupported { get { return false; } }
		public bool ExternalRepositoryObjectMigrationSupported { get { return false; } }
		public bool FacetSearchSupported { get { return false; } }
		public bool FavorFullTextSearchSupported { get { return false; } }
		public bool FileStreamingSupported { get { return false; } }
		public bool FindDuplicatesSupported { get { return false; } }
		public bool GetTextContentWithOptionsSupported { get { return false; } }
		public bool HierarchicalObjectTypePropertiesSupported { get { return false; } }
		public bool JSONExtApplicationsSupported { get { return false; } }
		public bool ObjectDataRetrievalInChunksSupported { get { return false; } }
		public bool ObjectPermissionsForClientSupported { get { return true; } }
		public bool PropertyDefSearchabilitySupported { get { return false; } }
		public bool RemoveFromRecentsSupported { get { return false; } }
		public bool ReplicationConfigurationIDSupported { get { return false; } }
		public bool ReverseGroupingLevelSupported { get { return false; } }
		public bool SearchOptionsSupported { get { return false; } }
		public bool SearchReferencedValueListItemsSupported { get { return false; } }
		public bool UndeleteUserAccountByGUIDSupported { get { return false; } }
		public bool UseUserVisibleACLInSearches { get { return false; } }
	}
}
