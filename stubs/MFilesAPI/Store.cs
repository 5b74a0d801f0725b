// Stand-in for the document server (MFilesAPI): the server's state in memory, seeded from a JSON data file (see seed.json and README.md beside it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MFilesAPI
{
	internal class LoginRecord
	{
		public LoginAccount Account;
		public string Password;
	}

	internal class FileData
	{
		public int ID, Version;
		public string Title = "", Extension = "", Guid = "";
		public byte[] Content = new byte[ 0 ];
		public DateTime Created, Changed;

		internal FileData NewVersion( byte[] content )
		{
			var f = (FileData)MemberwiseClone();
			f.Version = Version + 1;
			f.Content = content;
			f.Changed = DateTime.UtcNow;
			return f;
		}
	}

	internal class VersionRecord
	{
		public int Version;
		public PropertyValues Properties = new PropertyValues();
		public List<FileData> Files = new List<FileData>();
		public bool SingleFile;
		public bool CheckedOut;
		public DateTime Created = DateTime.UtcNow, Modified = DateTime.UtcNow;
		public int ModifiedBy;

		internal VersionRecord Copy( int version )
		{
			return new VersionRecord { Version = version, Properties = Properties.Clone(), Files = new List<FileData>( Files ), SingleFile = SingleFile, Created = Created, Modified = DateTime.UtcNow, ModifiedBy = ModifiedBy };
		}
	}

	internal class ObjectRecord
	{
		public int Type, ID;
		public string Guid = "{" + System.Guid.NewGuid().ToString().ToUpperInvariant() + "}";
		public List<VersionRecord> Versions = new List<VersionRecord>();
		public bool Deleted;
		public int CheckedOutTo;
		public string CheckedOutHost = "";
		public DateTime CheckedOutAt;
		public AccessControlList Acl = new AccessControlList();
		public HashSet<int> FavoriteOf = new HashSet<int>(), FollowedBy = new HashSet<int>();
		public Dictionary<int, DateTime> AccessedBy = new Dictionary<int, DateTime>();

		public VersionRecord Latest { get { return Versions[ Versions.Count - 1 ]; } }
		public VersionRecord LatestCheckedIn { get { return Versions.LastOrDefault( v => !v.CheckedOut ); } }

		public VersionRecord Find( int version )
		{
			if( version < 0 )
				return Latest;
			var v = Versions.FirstOrDefault( x => x.Version == version );
			if( v == null )
				throw Errors.NotFoundError( "object version " + Type + "-" + ID + "-" + version );
			return v;
		}
	}

	// An external repository that users sign in to, with the accounts it accepts.
	internal class RepositoryRecord
	{
		public string ID = "", Name = "", Folder = "";
		public Dictionary<string, string> Accounts = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );
		public Dictionary<int, string> SignedIn = new Dictionary<int, string>();
	}

	internal class ApplicationRecord
	{
		public CustomApplication Info;
		public byte[] Package;
	}

	internal class VaultStore
	{
		public string Guid = "", Name = "";
		public readonly object Lock = new object();
		public readonly Dictionary<int, ObjType> ObjTypes = new Dictionary<int, ObjType>();
		public readonly Dictionary<int, ObjectClass> Classes = new Dictionary<int, ObjectClass>();
		public readonly Dictionary<int, ClassGroup> ClassGroups = new Dictionary<int, ClassGroup>();
		public readonly Dictionary<int, PropertyDef> PropertyDefs = new Dictionary<int, PropertyDef>();
		public readonly Dictionary<int, List<ValueListItem>> ValueListItems = new Dictionary<int, List<ValueListItem>>();
		public readonly Dictionary<int, Workflow> Workflows = new Dictionary<int, Workflow>();
		public readonly Dictionary<int, State> States = new Dictionary<int, State>();
		public readonly Dictionary<int, StateTransition> Transitions = new Dictionary<int, StateTransition>();
		public readonly Dictionary<int, View> Views = new Dictionary<int, View>();
		public readonly Dictionary<int, NamedACL> NamedACLs = new Dictionary<int, NamedACL>();
		public readonly Dictionary<int, UserAccount> Users = new Dictionary<int, UserAccount>();
		public readonly Dictionary<int, UserGroup> Groups = new Dictionary<int, UserGroup>();
		public readonly Dictionary<string, ObjectRecord> Objects = new Dictionary<string, ObjectRecord>();
		public readonly Dictionary<int, ObjectRecord> FileOwners = new Dictionary<int, ObjectRecord>();
		public readonly Dictionary<string, NamedValues> NamedValueStore = new Dictionary<string, NamedValues>();
		public readonly Dictionary<string, SharedLinkInfo> SharedLinks = new Dictionary<string, SharedLinkInfo>();
		public readonly Dictionary<int, MemoryStream> Uploads = new Dictionary<int, MemoryStream>();
		public readonly Dictionary<int, byte[]> Downloads = new Dictionary<int, byte[]>();
		public readonly Dictionary<string, FolderUIState> UIStates = new Dictionary<string, FolderUIState>();
		public readonly Dictionary<int, string> PushResponses = new Dictionary<int, string>();
		public readonly Dictionary<string, short> UserLanguages = new Dictionary<string, short>();
		public readonly Dictionary<string, string> Aliases = new Dictionary<string, string>();
		public readonly Dictionary<int, KeyValuePair<string, string>> ReportCredentials = new Dictionary<int, KeyValuePair<string, string>>();
		public List<KeyNamePair> NotificationRules = new List<KeyNamePair>();
		public readonly List<RepositoryRecord> Repositories = new List<RepositoryRecord>();
		public readonly List<ApplicationRecord> Applications = new List<ApplicationRecord>();
		public int MetadataStructureVersion = 1;
		int nextId = 1000;

		public int NextId() { return ++nextId; }

		internal static string Key( int type, int id ) { return type + "-" + id; }

		public ObjectRecord Object( ObjID objID )
		{
			ObjectRecord r;
			if( objID == null || !Objects.TryGetValue( Key( objID.Type, objID.ID ), out r ) )
				throw Errors.NotFoundError( "object " + objID );
			return r;
		}

		public void AddAlias( MFMetadataStructureItem kind, string alias, int id )
		{
			if( !string.IsNullOrEmpty( alias ) )
				foreach( string a in alias.Split( ';' ).Select( x => x.Trim() ).Where( x => x.Length > 0 ) )
					Aliases[ (int)kind + ":" + a.ToLowerInvariant() ] = id.ToString();
		}

		public int AliasToID( MFMetadataStructureItem kind, string alias )
		{
			string id;
			return alias != null && Aliases.TryGetValue( (int)kind + ":" + alias.Trim().ToLowerInvariant(), out id ) ? int.Parse( id ) : -1;
		}

		// Users and groups that count for the given user: the user itself and the groups that hold it, directly or through other groups.
		public HashSet<int> GroupsOf( int userID )
		{
			var result = new HashSet<int>();
			bool added = true;
			while( added )
			{
				added = false;
				foreach( var g in Groups.Values )
					if( !result.Contains( g.ID ) && g.Members.Any( m => m == userID || ( m < 0 && result.Contains( -m ) ) ) )
						added = result.Add( g.ID );
			}
			return result;
		}

		public bool Allows( AccessControlList acl, int userID, MFObjectAccess access )
		{
			if( acl == null )
				return true;
			if( Users.TryGetValue( userID, out var user ) && ( user.VaultRoles & MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl ) != 0 )
				return true;
			var entries = acl.CustomComponent.AccessControlEntries.entries;
			if( acl.CustomComponent.NamedACLLink > 0 && NamedACLs.TryGetValue( acl.CustomComponent.NamedACLLink, out var named ) )
				entries = entries.Concat( named.AccessControlList.CustomComponent.AccessControlEntries.entries ).ToList();
			if( entries.Count == 0 )
				return true;
			var groups = GroupsOf( userID );
			var mine = entries.Where( e => e.Key.IsGroup ? groups.Contains( e.Key.UserOrGroupID ) : e.Key.UserOrGroupID == userID ).Select( e => e.Value.For( access ) ).ToList();
			return mine.Contains( MFPermission.MFPermissionAllow ) && !mine.Contains( MFPermission.MFPermissionDeny );
		}

		public string UserName( int userID )
		{
			UserAccount u;
			if( !Users.TryGetValue( userID, out u ) )
				return "";
			var login = ServerStore.Instance.Logins.FirstOrDefault( l => string.Equals( l.Account.AccountName, u.LoginName, StringComparison.OrdinalIgnoreCase ) );
			return login != null && login.Account.FullName.Length > 0 ? login.Account.FullName : u.LoginName;
		}
	}

	internal class ServerStore
	{
		static ServerStore instance;
		static readonly object sync = new object();

		public readonly List<LoginRecord> Logins = new List<LoginRecord>();
		public readonly List<VaultStore> Vaults = new List<VaultStore>();
		// Bearer tokens that an authentication plug-in accepts: (plug-in, token) -> login account.
		public readonly Dictionary<string, string> PluginTokens = new Dictionary<string, string>( StringComparer.Ordinal );
		public string MailFolder;
		public MFilesVersion Version;
		public byte[] SeedKey;

		// The seed file: MFILESAPI_SEED names it; else seed.json beside this assembly.
		internal static string SeedPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable( "MFILESAPI_SEED" );
				// CodeBase: under ASP.NET the assembly runs from a shadow copy, without the seed beside it.
				return string.IsNullOrEmpty( path ) ? Path.Combine( Path.GetDirectoryName( new Uri( typeof( ServerStore ).Assembly.CodeBase ).LocalPath ), "seed.json" ) : path;
			}
		}

		internal static ServerStore Instance
		{
			get
			{
				lock( sync )
					return instance ?? ( instance = Seed.Load( SeedPath ) );
			}
		}

		public VaultStore Vault( string guid )
		{
			var v = Vaults.FirstOrDefault( x => string.Equals( x.Guid.Trim( '{', '}' ), ( guid ?? "" ).Trim( '{', '}' ), StringComparison.OrdinalIgnoreCase ) );
			if( v == null )
				throw Errors.NotFoundError( "vault " + guid );
			return v;
		}

		// A Windows account signs in with a name and password only when the seed gives it a password.
		public LoginRecord Login( string accountName, string password, MFLoginAccountType type = MFLoginAccountType.MFLoginAccountTypeMFiles )
		{
			LoginRecord login;
			lock( this )
				login = Logins.FirstOrDefault( l => l.Account.AccountType == type && string.Equals( l.Account.AccountName, accountName ?? "", StringComparison.OrdinalIgnoreCase ) );
			if( login == null || !login.Account.Enabled || login.Password != ( password ?? "" ) || type == MFLoginAccountType.MFLoginAccountTypeWindows && login.Password.Length == 0 )
				throw Errors.Error( Errors.AuthenticationFailed, "Login to server failed. Authentication failed." );
			return login;
		}
	}
}
