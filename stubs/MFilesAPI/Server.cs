// Stand-in for the document server's COM API (MFilesAPI): the server application, connections, login accounts and vault listing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace MFilesAPI
{
	public interface IMFilesServerApplication
	{
		void Disconnect();
	}

	public class MFilesServerApplication : MarshalByRefObject, IMFilesServerApplication
	{
		internal LoginRecord Login;
		internal bool Connected;
		internal MFAuthType AuthType;
		internal string LocalComputerName = "";

		public VaultLoginAccountOperations LoginAccountOperations { get { return new VaultLoginAccountOperations( this, null ); } }
		public SharedLinkPublicOperations SharedLinkPublicOperations { get { return new SharedLinkPublicOperations(); } }

		// Windows sign-in maps to a Windows-type login account named as the process's user; without one, an anonymous connection if allowed.
		public void Connect( MFAuthType authType, object userName = null, object password = null, object domain = null, string protocolSequence = "ncacn_ip_tcp",
			string networkAddress = "localhost", string endpoint = "2266", string localComputerName = "", bool allowAnonymousConnection = false )
		{
			var server = ServerStore.Instance;
			LocalComputerName = localComputerName ?? "";
			AuthType = authType;
			if( authType == MFAuthType.MFAuthTypeLoggedOnWindowsUser )
			{
				Login = server.Logins.FirstOrDefault( l => l.Account.AccountType == MFLoginAccountType.MFLoginAccountTypeWindows && l.Account.Enabled
					&& string.Equals( l.Account.AccountName, Environment.UserName, StringComparison.OrdinalIgnoreCase ) );
				if( Login == null && !allowAnonymousConnection )
					throw Errors.Error( Errors.AuthenticationFailed, "Login to server failed. Authentication failed." );
			}
			else if( authType == MFAuthType.MFAuthTypeSpecificWindowsUser )
			{
				string domainName = AsString( domain );
				Login = server.Login( domainName.Length == 0 ? AsString( userName ) : domainName + "\\" + AsString( userName ), AsString( password ), MFLoginAccountType.MFLoginAccountTypeWindows );
			}
			else
				Login = server.Login( AsString( userName ), AsString( password ) );
			Connected = true;
		}

		public MFServerConnection ConnectEx7( ConnectionData connectionData, MFAuthType authType, string userName, string password, string domain, object timeZone = null )
		{
			Connect( authType, userName, password, domain, connectionData.ProtocolSequence, connectionData.NetworkAddress, connectionData.Endpoint,
				connectionData.LocalComputerName, connectionData.AllowAnonymousConnection );
			return Login == null ? MFServerConnection.MFServerConnectionAnonymous : MFServerConnection.MFServerConnectionAuthenticated;
		}

		// Authentication plug-ins of the server: a bearer token that the seed gives the plug-in, else a user name and password.
		public AuthenticationResult ConnectWithAuthenticationDataEx6( ConnectionData connectionData, PluginInfo pluginInfo, NamedValues authenticationData, string attemptIdentifier )
		{
			var server = ServerStore.Instance;
			string token = AsString( authenticationData[ "Token" ] ), account;
			if( token.Length > 0 )
			{
				if( !server.PluginTokens.TryGetValue( pluginInfo.Name + "|" + token, out account ) )
					throw Errors.Error( Errors.AuthenticationFailed, "Login to server failed. Authentication failed." );
				lock( server )
					Login = server.Logins.First( l => string.Equals( l.Account.AccountName, account, StringComparison.OrdinalIgnoreCase ) );
			}
			else
				Login = server.Login( AsString( authenticationData[ "Username" ] ?? authenticationData[ "UserName" ] ), AsString( authenticationData[ "Password" ] ) );
			LocalComputerName = connectionData.LocalComputerName ?? "";
			AuthType = MFAuthType.MFAuthTypeSpecificMFilesUser;
			Connected = true;
			return new AuthenticationResult { ServerFinal = new AuthenticationResultFinal { ServerConnection = MFServerConnection.MFServerConnectionAuthenticated } };
		}

		public void ConnectWithoutLoginEx3( ConnectionData connectionData )
		{
			ServerStore.Instance.ToString();
			LocalComputerName = connectionData.LocalComputerName ?? "";
			Login = null;
			Connected = true;
		}

		// Resumes an open vault session: the bytes of its Base64 LoginSessionID (or DetachSession()).
		public Vault ConnectWithExistingVaultSession( byte[] session, string protocolSequence, string networkAddress, string endpoint, bool encrypted )
		{
			string id = Convert.ToBase64String( session ?? new byte[ 0 ] );
			Vault original;
			lock( Vault.Sessions )
				Vault.Sessions.TryGetValue( id, out original );
			Guid vaultGuid;
			int userID;
			if( original == null && SessionState.TryRead( session, out vaultGuid, out userID ) )
			{
				// A session that another process of the same server opened: open it here for the same vault and user.
				var server = ServerStore.Instance;
				var store = server.Vault( vaultGuid.ToString( "B" ) );
				UserAccount user;
				if( store.Users.TryGetValue( userID, out user ) )
				{
					Login = server.Logins.FirstOrDefault( l => string.Equals( l.Account.AccountName, user.LoginName, StringComparison.OrdinalIgnoreCase ) );
					if( Login != null )
					{
						AuthType = MFAuthType.MFAuthTypeSpecificMFilesUser;
						original = Vault.Open( store, this, user );
						lock( Vault.Sessions )
						{
							Vault.Sessions.Remove( original.Session.ID );
							original.Session.ID = id;
							Vault.Sessions[ id ] = original;
						}
					}
				}
			}
			if( original == null || !original.Session.LoggedIn )
				throw Errors.Error( Errors.InvalidSession, "The session is not valid." );
			Connected = true;
			var vault = new Vault();
			vault.CloneFrom( original );
			return vault;
		}

		public void Disconnect()
		{
			Connected = false;
			Login = null;
		}

		// The API is the server's own: one version for both.
		public MFilesVersion GetAPIVersion() { return ServerStore.Instance.Version; }

		// The stand-in server has no authentication plug-ins configured.
		public PluginInfos GetAuthenticationPluginInformation( string vaultGuid, string userName, string domain, string configurationName, MFLoginAccountType accountType,
			string localComputerName, string protocolSequence, string networkAddress, string endpoint )
		{
			return new PluginInfos();
		}

		public PluginInfos GetAuthenticationPluginInformationEx( string configurationName, string scope, string vaultGuid, string userName, MFLoginAccountType accountType,
			string localComputerName, string protocolSequence, string networkAddress, string endpoint, bool encrypted )
		{
			return new PluginInfos();
		}

		public VaultsOnServer GetVaults()
		{
			Check();
			var result = new VaultsOnServer();
			foreach( var v in ServerStore.Instance.Vaults )
				if( UserOf( v ) != null )
					result.Add( -1, new VaultOnServer { GUID = v.Guid, Name = v.Name, Application = this } );
			return result;
		}

		public VaultsOnServer GetOnlineVaults() { return GetVaults(); }

		public Vault LogInAsUserToVaultEx( string vaultGuid, object timeZone, MFAuthType authType, string userName, string password, string domain, string spn = null )
		{
			var app = new MFilesServerApplication();
			app.Connect( authType, userName, password, domain, "ncacn_ip_tcp", "localhost", "2266", LocalComputerName );
			return app.LogInToVault( vaultGuid );
		}

		public void TestConnectionToServer( string protocolSequence, string networkAddress, string endpoint ) { ServerStore.Instance.ToString(); }

		public void TestVaultAvailability( string vaultGuid, bool encrypted, string protocolSequence, string networkAddress, string endpoint )
		{
			ServerStore.Instance.Vault( vaultGuid );
		}

		internal void Check()
		{
			if( !Connected )
				throw Errors.Error( Errors.InvalidSession, "Not connected to the server." );
		}

		internal UserAccount UserOf( VaultStore vault )
		{
			return Login == null ? null : vault.Users.Values.FirstOrDefault( u => u.Enabled && string.Equals( u.LoginName, Login.Account.AccountName, StringComparison.OrdinalIgnoreCase ) );
		}

		internal Vault LogInToVault( string vaultGuid )
		{
			Check();
			var store = ServerStore.Instance.Vault( vaultGuid );
			var user = UserOf( store );
			if( user == null )
				throw Errors.Error( Errors.AccessDenied, "Access denied. The user has no access to the vault." );
			return Vault.Open( store, this, user );
		}

		static string AsString( object o ) { return o == null || o == Type.Missing ? "" : o.ToString(); }
	}

	public class MFilesServerApplicationClass : MFilesServerApplication { }

	[Serializable]
	public class VaultOnServer
	{
		[NonSerialized] internal MFilesServerApplication Application;

		public string GUID { get; internal set; }
		public string Name { get; internal set; }

		public Vault LogIn() { return Application.LogInToVault( GUID ); }
		public Vault LogInEx( bool forceSessionCreation ) { return LogIn(); }
	}

	[Serializable]
	public class ConnectionData
	{
		public string ProtocolSequence { get; set; } = "ncacn_ip_tcp";
		public string NetworkAddress { get; set; } = "localhost";
		public string Endpoint { get; set; } = "2266";
		public bool EncryptedConnection { get; set; }
		public string LocalComputerName { get; set; } = "";
		public bool AllowAnonymousConnection { get; set; }
		public bool AllowUsingAuthenticationPlugins { get; set; }
		public string LogicalTargetServer { get; set; } = "";
		public string ClientCulture { get; set; } = "";
		public string ClientDeviceToken { get; set; } = "";
		public bool ClientCertificateValidated { get; set; }
		public MFClientType ClientType { get; set; }
		public TimeZoneInformation TimeZone { get; set; }
		public ClientCapabilities ClientCapabilities { get; set; } = new ClientCapabilities();
	}

	[Serializable] public class ConnectionDataClass : ConnectionData { }

	public interface IClientCapabilities
	{
	}

	[Serializable]
	public class ClientCapabilities : IClientCapabilities
	{
		public bool UnmanagedObjectsSupported { get; set; }
		public bool UnknownFileSizeSupported { get; set; }
		public bool PropertyDefSearchabilitySupported { get; set; }
	}

	[Serializable] public class TimeZoneInformation { }

	[Serializable]
	public class PluginInfo
	{
		public string Name { get; set; } = "";
		public string AssemblyName { get; set; } = "";
		public string BridgeClassName { get; set; } = "";
		public bool IsDefault { get; set; }
		public bool IsScopeIndependent { get; set; }
		public NamedValues Configuration { get; set; } = new NamedValues();
		public NamedValues ConfigurationSource { get; set; } = new NamedValues();
	}

	[Serializable] public class PluginInfoClass : PluginInfo { }

	[Serializable]
	public class AuthenticationResult
	{
		public AuthenticationResultIntermediate Intermediate { get; internal set; }
		public AuthenticationResultFinal ServerFinal { get; internal set; }
	}

	[Serializable]
	public class AuthenticationResultIntermediate
	{
		public string AttemptIdentifier { get; internal set; } = "";
		public NamedValues AuthenticationData { get; internal set; } = new NamedValues();
	}

	[Serializable]
	public class AuthenticationResultFinal
	{
		public MFServerConnection ServerConnection { get; internal set; }
	}

	public interface ILicenseStatus
	{
	}

	// The stand-in server holds no licence: it answers unlicensed.
	[Serializable]
	public class LicenseStatus : ILicenseStatus
	{
		public string SerialNumber { get { return ""; } }
		public bool EvaluationMode { get { return false; } }
		public int EvaluationDaysLeft { get { return 0; } }
		public bool Expired { get { return true; } }
		public int NumOfNamedUserLicenses { get { return 0; } }
		public int NumOfConcurrentUserLicenses { get { return 0; } }
		public int NumOfReadonlyLicenses { get { return 0; } }
	}

	public class VaultLoginAccountOperations : MarshalByRefObject
	{
		readonly MFilesServerApplication application;
		readonly Vault vault;

		internal VaultLoginAccountOperations( MFilesServerApplication application, Vault vault ) { this.application = application; this.vault = vault; }

		void CheckAdmin()
		{
			var login = vault != null ? vault.Application?.Login : application?.Login;
			bool admin = login != null && ( login.Account.ServerRoles & MFLoginServerRole.MFLoginServerRoleSystemAdministrator ) != 0
				|| vault != null && ( vault.User.VaultRoles & MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl ) != 0;
			if( !admin )
				throw Errors.Error( Errors.AccessDenied, "Access denied." );
		}

		static LoginRecord Find( string accountName )
		{
			var login = ServerStore.Instance.Logins.FirstOrDefault( l => string.Equals( l.Account.AccountName, accountName, StringComparison.OrdinalIgnoreCase ) );
			if( login == null )
				throw Errors.NotFoundError( "login account " + accountName );
			return login;
		}

		public LoginAccount GetLoginAccount( string accountName )
		{
			lock( ServerStore.Instance )
				return Find( accountName ).Account.Clone();
		}

		public void AddLoginAccount( LoginAccount account, string password )
		{
			CheckAdmin();
			var named = account.Clone();
			lock( ServerStore.Instance )
			{
				if( ServerStore.Instance.Logins.Any( l => string.Equals( l.Account.AccountName, named.AccountName, StringComparison.OrdinalIgnoreCase ) ) )
					throw Errors.Error( Errors.AlreadyExists, "The login account already exists." );
				ServerStore.Instance.Logins.Add( new LoginRecord { Account = named, Password = password ?? "" } );
			}
		}

		public void ModifyLoginAccount( LoginAccount account ) { ModifyLoginAccountEx( account.AccountName, false, account ); }

		// Renaming: accountName is the account's current name (none: the account's own) and the new name comes from the account's user and domain.
		public void ModifyLoginAccountEx( string accountName, bool rename, LoginAccount account )
		{
			CheckAdmin();
			lock( ServerStore.Instance )
			{
				var login = Find( accountName ?? account.AccountName );
				string oldName = login.Account.AccountName;
				var old = login.Account;
				login.Account = account.Clone();
				if( !rename )
				{
					login.Account.UserName = old.UserName;
					login.Account.DomainName = old.DomainName;
				}
				else
					foreach( var v in ServerStore.Instance.Vaults )
						foreach( var u in v.Users.Values.Where( x => string.Equals( x.LoginName, oldName, StringComparison.OrdinalIgnoreCase ) ) )
							u.LoginName = account.AccountName;
			}
		}

		public ServerVaultCapabilities GetServerCapabilities() { return new ServerVaultCapabilities(); }

		// Sends the reset link (written as a mail file into the server's mail folder) when the name or e-mail address given, or both, match a login account.
		public void CreatePasswordResetRequestEx( string userName, string emailAddress, string resetPageUrl, bool sendMail, string vaultGuid )
		{
			LoginRecord login;
			lock( ServerStore.Instance )
				login = ServerStore.Instance.Logins.FirstOrDefault( l => ( string.IsNullOrEmpty( userName ) || string.Equals( l.Account.AccountName, userName, StringComparison.OrdinalIgnoreCase ) )
					&& ( string.IsNullOrEmpty( emailAddress ) || string.Equals( l.Account.EmailAddress, emailAddress, StringComparison.OrdinalIgnoreCase ) ) );
			if( login == null || string.IsNullOrEmpty( userName ) && string.IsNullOrEmpty( emailAddress ) )
				return;
			string expiration = DateTime.UtcNow.AddHours( 1 ).ToString( "yyyyMMddHHmmss", CultureInfo.InvariantCulture );
			string link = resetPageUrl + ( resetPageUrl.Contains( "?" ) ? "&" : "?" ) + "username=" + Uri.EscapeDataString( login.Account.AccountName )
				+ "&expiration=" + expiration + "&hash=" + Hash( login, expiration );
			if( !string.IsNullOrEmpty( vaultGuid ) )
				link += "&vault=" + Uri.EscapeDataString( vaultGuid );
			var folder = ServerStore.Instance.MailFolder;
			Directory.CreateDirectory( folder );
			File.WriteAllText( Path.Combine( folder, login.Account.AccountName + ".eml" ),
				"To: " + login.Account.EmailAddress + "\r\nSubject: Password reset\r\n\r\n" + link + "\r\n" );
		}

		public void ResetPasswordEx( string userName, string expiration, string hash, string newPassword, string vaultGuid )
		{
			lock( ServerStore.Instance )
			{
				var login = Find( userName );
				DateTime expires;
				if( !DateTime.TryParseExact( expiration, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out expires )
					|| expires < DateTime.UtcNow || hash != Hash( login, expiration ) )
					throw Errors.Error( Errors.AccessDenied, "The password reset request is not valid or has expired." );
				login.Password = newPassword ?? "";
			}
		}

		// Binds the link to the account, its current password and the expiry, so a used or stale link stops working.
		static string Hash( LoginRecord login, string expiration )
		{
			using( var sha = SHA256.Create() )
				return BitConverter.ToString( sha.ComputeHash( Encoding.UTF8.GetBytes( login.Account.AccountName.ToLowerInvariant() + "|" + expiration + "|" + login.Password + "|" + ServerStore.SeedPath ) ) ).Replace( "-", "" );
		}
	}

	// Anonymous access to shared files through their access keys.
	public class SharedLinkPublicOperations : MarshalByRefObject
	{
		static SharedLinkInfo Find( Guid vaultGuid, string accessKey, out VaultStore vault )
		{
			vault = ServerStore.Instance.Vault( vaultGuid.ToString( "B" ) );
			SharedLinkInfo info;
			lock( vault.Lock )
				if( !vault.SharedLinks.TryGetValue( accessKey ?? "", out info ) || info.ExpirationTime != null && info.ExpirationTime.Year != 0 && info.ExpirationTime.ToDateTime() < DateTime.UtcNow )
					throw Errors.NotFoundError( "shared link" );
			return info;
		}

		static FileData File( Guid vaultGuid, string accessKey, out VaultStore vault )
		{
			var info = Find( vaultGuid, accessKey, out vault );
			lock( vault.Lock )
			{
				var record = vault.Object( info.ObjVer.ObjID );
				var version = info.ObjVer.Version < 0 ? record.LatestCheckedIn ?? record.Latest : record.Find( info.ObjVer.Version );
				var file = version.Files.FirstOrDefault( f => f.ID == info.FileVer.ID );
				if( file == null || record.Deleted )
					throw Errors.NotFoundError( "shared file" );
				return file;
			}
		}

		public SharedFileInfo GetSharedLinkInfo( Guid vaultGuid, string accessKey, NamedValues extra )
		{
			VaultStore vault;
			var f = File( vaultGuid, accessKey, out vault );
			return new SharedFileInfo { Title = f.Title, Extension = f.Extension, LogicalSize = f.Content.LongLength, ChangeTimeUtc = f.Changed };
		}

		public FileDownloadSession DownloadSharedFileInBlocks_Begin( Guid vaultGuid, string accessKey, NamedValues extra )
		{
			VaultStore vault;
			var f = File( vaultGuid, accessKey, out vault );
			return VaultObjectFileOperations.BeginDownload( vault, f.Content );
		}

		public byte[] DownloadSharedFileInBlocks_ReadBlock( Guid vaultGuid, string accessKey, int downloadID, int blockSize, long offset )
		{
			VaultStore vault;
			Find( vaultGuid, accessKey, out vault );
			return VaultObjectFileOperations.ReadBlock( vault, downloadID, blockSize, offset );
		}

		public int UploadSharedFileBlockBegin( Guid vaultGuid, string accessKey, NamedValues extra )
		{
			VaultStore vault;
			Find( vaultGuid, accessKey, out vault );
			return VaultObjectFileOperations.BeginUpload( vault );
		}

		public int UploadSharedFileBlock( Guid vaultGuid, string accessKey, int uploadID, long blockSize, long offset, byte[] data )
		{
			VaultStore vault;
			Find( vaultGuid, accessKey, out vault );
			VaultObjectFileOperations.WriteBlock( vault, uploadID, offset, data, blockSize );
			return data.Length;
		}

		// Replaces the shared file's content with the upload, as a new version of the object.
		public void UploadSharedFileCommit( Guid vaultGuid, string accessKey, int uploadID, long size )
		{
			VaultStore vault;
			var info = Find( vaultGuid, accessKey, out vault );
			lock( vault.Lock )
			{
				var content = VaultObjectFileOperations.TakeUpload( vault, uploadID, size );
				var record = vault.Object( info.ObjVer.ObjID );
				if( record.CheckedOutTo != 0 )
					throw Errors.Error( Errors.CheckedOutToOtherUser, "The object is checked out." );
				var v = record.Latest.Copy( record.Latest.Version + 1 );
				int i = v.Files.FindIndex( f => f.ID == info.FileVer.ID );
				if( i < 0 )
					throw Errors.NotFoundError( "shared file" );
				v.Files[ i ] = v.Files[ i ].NewVersion( content );
				record.Versions.Add( v );
				ObjectStore.StampVersion( vault, record, v, info.CreatedByUser );
			}
		}
	}

	[Serializable]
	public class SharedFileInfo
	{
		public string Title { get; internal set; }
		public string Extension { get; internal set; }
		public long LogicalSize { get; internal set; }
		public DateTime ChangeTimeUtc { get; internal set; }
	}

	public class MFResourceManager
	{
		public string LoadResourceString( int language, int stringID ) { return "#" + stringID; }

		public string GetLocaleSpecificDateFormat() { return System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern; }
	}
}
