// Stand-in for the document server's COM API (MFilesAPI): named-value storage, shared links and the smaller vault services (reports, comparison, extension methods and authentication, applications, data push, notifications).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace MFilesAPI
{
	public class VaultNamedValueStorageOperations : VaultOperationsBase
	{
		internal VaultNamedValueStorageOperations( Vault vault ) : base( vault ) { }

		// One store for the server's configuration whichever configuration type names it; user data is kept per user.
		static string Key( MFNamedValueType type, string ns, int user )
		{
			switch( type )
			{
				case MFNamedValueType.MFConfigurationValue:
				case MFNamedValueType.MFRegistryValue:
				case MFNamedValueType.MFNamedValueTypeConfigurationID:
					return "configuration|" + ns;
				case MFNamedValueType.MFUserData:
				case MFNamedValueType.MFUserAccountSpecific:
					return "user" + user + "|" + ns;
				default:
					return (int)type + "|" + ns;
			}
		}

		internal static void Seed( VaultStore s, MFNamedValueType type, string ns, NamedValues values )
		{
			var key = Key( type, ns, 0 );
			NamedValues stored;
			if( !s.NamedValueStore.TryGetValue( key, out stored ) )
				s.NamedValueStore[ key ] = stored = new NamedValues();
			foreach( var kv in values.values )
				stored.values[ kv.Key ] = kv.Value;
		}

		public NamedValues GetNamedValues( MFNamedValueType type, string ns )
		{
			var s = Store;
			lock( s.Lock )
			{
				NamedValues stored;
				return s.NamedValueStore.TryGetValue( Key( type, ns, UserID ), out stored ) ? stored.Clone() : new NamedValues();
			}
		}

		// Adds the names to the namespace, replacing the values of names it already has.
		public void SetNamedValues( MFNamedValueType type, string ns, NamedValues values )
		{
			var s = Store;
			lock( s.Lock )
			{
				var key = Key( type, ns, UserID );
				NamedValues stored;
				if( !s.NamedValueStore.TryGetValue( key, out stored ) )
					s.NamedValueStore[ key ] = stored = new NamedValues();
				foreach( var kv in values.values )
					stored.values[ kv.Key ] = kv.Value;
			}
		}

		public void RemoveNamedValues( MFNamedValueType type, string ns, Strings names )
		{
			var s = Store;
			lock( s.Lock )
			{
				NamedValues stored;
				if( s.NamedValueStore.TryGetValue( Key( type, ns, UserID ), out stored ) )
					foreach( var name in names )
						stored.values.Remove( name );
			}
		}
	}

	[Serializable]
	public class SharedLinkInfo
	{
		public string AccessKey { get; internal set; } = "";
		public int CreatedByUser { get; internal set; }
		public Timestamp CreationTime { get; internal set; }
		public Timestamp ExpirationTime { get; set; }
		public string Description { get; set; } = "";
		public MFSharedLinkType LinkType { get; set; }
		public ObjVer ObjVer { get; private set; }
		public FileVer FileVer { get; private set; }

		public void Set( ObjVer objVer, FileVer fileVer )
		{
			ObjVer = objVer.Clone();
			FileVer = fileVer.Clone();
		}

		internal SharedLinkInfo Copy() { return (SharedLinkInfo)MemberwiseClone(); }
	}

	[Serializable] public class SharedLinkInfoClass : SharedLinkInfo { }

	public class VaultSharedLinkOperations : VaultOperationsBase
	{
		internal VaultSharedLinkOperations( Vault vault ) : base( vault ) { }

		// The link gets a random access key; the file must belong to the object and be readable by the creator.
		public SharedLinkInfo CreateSharedLink( SharedLinkInfo info )
		{
			var ov = vault.ObjectOperations.GetObjectInfo( info.ObjVer, info.ObjVer.Version < 0 );
			if( !ov.Files.Any( f => f.ID == info.FileVer.ID ) )
				throw Errors.NotFoundError( "file " + info.FileVer.ID + " of object " + info.ObjVer );
			var s = Store;
			var link = info.Copy();
			var key = new byte[ 16 ];
			using( var rng = RandomNumberGenerator.Create() )
				rng.GetBytes( key );
			link.AccessKey = BitConverter.ToString( key ).Replace( "-", "" ).ToLowerInvariant();
			link.CreatedByUser = UserID;
			link.CreationTime = Timestamp.From( DateTime.UtcNow );
			lock( s.Lock )
				s.SharedLinks[ link.AccessKey ] = link;
			return link.Copy();
		}

		public SharedLinkInfo GetSharedLink( string accessKey )
		{
			var s = Store;
			SharedLinkInfo link;
			lock( s.Lock )
				if( !s.SharedLinks.TryGetValue( accessKey ?? "", out link ) )
					throw Errors.NotFoundError( "shared link" );
			return link.Copy();
		}

		// Negative user: the caller's own links.
		public SharedLinkInfos GetSharedLinks( int userID )
		{
			var s = Store;
			int owner = userID < 0 ? UserID : userID;
			var result = new SharedLinkInfos();
			lock( s.Lock )
				result.AddRange( s.SharedLinks.Values.Where( l => l.CreatedByUser == owner ).Select( l => l.Copy() ) );
			return result;
		}

		public void DeleteSharedLink( string accessKey )
		{
			var s = Store;
			lock( s.Lock )
			{
				SharedLinkInfo link;
				if( !s.SharedLinks.TryGetValue( accessKey ?? "", out link ) )
					throw Errors.NotFoundError( "shared link" );
				if( link.CreatedByUser != UserID && !vault.Info.FullControl )
					throw Errors.Error( Errors.AccessDenied, "Access denied." );
				s.SharedLinks.Remove( accessKey );
			}
		}
	}

	[Serializable]
	public class ReportAccessCredentials
	{
		public bool ExtAccount { get; internal set; }
		public string UserName { get; internal set; } = "";
		public string Password { get; internal set; } = "";
		public string Domain { get; internal set; } = "";
	}

	public class VaultDataSetOperations : VaultOperationsBase
	{
		internal VaultDataSetOperations( Vault vault ) : base( vault ) { }

		// The account the report server is reached with, when the vault names one.
		public ReportAccessCredentials GetReportAccessCredentials()
		{
			var s = Store;
			KeyValuePair<string, string> account;
			lock( s.Lock )
				if( !s.ReportCredentials.TryGetValue( 0, out account ) )
					return new ReportAccessCredentials();
			string user = account.Key;
			int slash = user.IndexOf( '\\' );
			return new ReportAccessCredentials { ExtAccount = true, Domain = slash < 0 ? "" : user.Substring( 0, slash ), UserName = user.Substring( slash + 1 ), Password = account.Value };
		}
	}

	// Document comparison by the plain stand-in of the server's renderer (Renderers.cs): a URL of the comparison's result.
	public class VaultDocumentComparisonOperations : VaultOperationsBase
	{
		internal VaultDocumentComparisonOperations( Vault vault ) : base( vault ) { }

		public bool AllowDocumentComparison() { Store.ToString(); return true; }

		public string Compare( ObjID objID1, FileVer fileVer1, ObjID objID2, FileVer fileVer2, string outputFolder, bool useTemporaryFiles )
		{
			return Renderers.Compare( vault.ObjectFileOperations.Read( fileVer1 ), vault.ObjectFileOperations.Read( fileVer2 ) );
		}

		// The file against a temporary upload (UploadTemporaryFileCommit).
		public string CompareWithTemporaryFile( ObjID objID, FileVer fileVer, int uploadID, string extension, string outputFolder, bool useTemporaryFiles )
		{
			var s = Store;
			System.IO.MemoryStream upload;
			lock( s.Lock )
				upload = VaultObjectFileOperations.Upload( s, uploadID );
			return Renderers.Compare( vault.ObjectFileOperations.Read( fileVer ), upload.ToArray() );
		}
	}

	// Extension methods are served by vault applications; the stand-in server runs none.
	public class VaultExtensionMethodOperations : VaultOperationsBase
	{
		internal VaultExtensionMethodOperations( Vault vault ) : base( vault ) { }

		public string ExecuteVaultExtensionMethod( string method, string input )
		{
			Store.ToString();
			throw Errors.NotFoundError( "vault extension method " + method );
		}
	}

	[Serializable]
	public class ExtensionAuthenticationTarget
	{
		public string ID { get; internal set; }
		public string DisplayName { get; internal set; }
		public string IconID { get; internal set; }
		public bool RequiresUserSpecificAuthentication { get; internal set; }
		public PluginInfos PluginInfos { get; internal set; } = new PluginInfos();
	}

	[Serializable]
	public class ExtensionAuthenticationStatus
	{
		public string TargetID { get; internal set; }
		public int UserID { get; internal set; }
		public string AccountName { get; internal set; }
		public MFExtensionAuthenticationSpecialUserType ExtensionAuthenticationSpecialUserType { get; internal set; }
	}

	[Serializable]
	public class ExtensionAuthenticationResponse
	{
		public string ConfigurationName { get; set; } = "";
		public NamedValues AuthenticationData { get; set; } = new NamedValues();
	}

	[Serializable] public class ExtensionAuthenticationResponseClass : ExtensionAuthenticationResponse { }

	// Sign-in to the vault's external repositories (seeded with the accounts each accepts), per vault user.
	public class VaultExtensionAuthenticationOperations : VaultOperationsBase
	{
		internal VaultExtensionAuthenticationOperations( Vault vault ) : base( vault ) { }

		RepositoryRecord Find( string targetID )
		{
			var repository = Store.Repositories.FirstOrDefault( r => r.ID == targetID );
			if( repository == null )
				throw Errors.NotFoundError( "repository " + targetID );
			return repository;
		}

		public ExtensionAuthenticationTargets GetExtensionAuthenticationTargets()
		{
			var result = new ExtensionAuthenticationTargets();
			result.AddRange( Store.Repositories.Select( r => new ExtensionAuthenticationTarget { ID = r.ID, DisplayName = r.Name, IconID = r.ID, RequiresUserSpecificAuthentication = true } ) );
			return result;
		}

		// The repositories the user is signed in to.
		public ExtensionAuthenticationStatuses GetExtensionAuthenticationStatus()
		{
			var s = Store;
			var result = new ExtensionAuthenticationStatuses();
			lock( s.Lock )
				foreach( var r in s.Repositories )
				{
					string account;
					if( r.SignedIn.TryGetValue( UserID, out account ) )
						result.Add( -1, new ExtensionAuthenticationStatus { TargetID = r.ID, UserID = UserID, AccountName = account } );
				}
			return result;
		}

		// The repository accepts its own accounts' user names and passwords; it issues no tokens.
		public void LogInWithExtensionAuthentication( string targetID, ExtensionAuthenticationResponse response )
		{
			var r = Find( targetID );
			string user = response.AuthenticationData[ "username" ] as string ?? "", password;
			if( !r.Accounts.TryGetValue( user, out password ) || password != ( response.AuthenticationData[ "password" ] as string ) )
				throw Errors.Error( Errors.AuthenticationFailed, "Authentication to the repository failed." );
			lock( Store.Lock )
				r.SignedIn[ UserID ] = user;
		}

		public void LogOutWithExtensionAuthentication( string targetID )
		{
			var r = Find( targetID );
			lock( Store.Lock )
				r.SignedIn.Remove( UserID );
		}
	}

	// Promotion and demotion of objects of external repositories: the stand-in server has none.
	public class VaultExternalObjectOperations : VaultOperationsBase
	{
		internal VaultExternalObjectOperations( Vault vault ) : base( vault ) { }

		public ObjectVersionAndProperties PromoteObject( ObjVer objVer, PropertyValues properties )
		{
			Store.Object( objVer.ObjID );
			throw Errors.Error( Errors.InvalidArgument, "The object is not an object of an external repository." );
		}

		public List<ObjectVersionAndProperties> DemoteObjects( ObjIDs objIDs )
		{
			foreach( var id in objIDs )
				Store.Object( id );
			throw Errors.Error( Errors.InvalidArgument, "The objects are not promoted objects of an external repository." );
		}
	}

	public class VaultNotificationOperations : VaultOperationsBase
	{
		internal VaultNotificationOperations( Vault vault ) : base( vault ) { }

		public KeyNamePairs GetNotificationRuleNamesByID()
		{
			var s = Store;
			var result = new KeyNamePairs();
			lock( s.Lock )
				result.AddRange( s.NotificationRules.Select( r => new KeyNamePair { Key = r.Key, Name = r.Name } ) );
			return result;
		}
	}

	[Serializable]
	public class CustomApplication
	{
		public string ID { get; internal set; }
		public string Version { get; internal set; }
		public string ChecksumHash { get; internal set; }
	}

	// The vault's applications (from the seed) and their packages.
	public class VaultCustomApplicationManagementOperations : VaultOperationsBase
	{
		internal VaultCustomApplicationManagementOperations( Vault vault ) : base( vault ) { }

		public CustomApplications GetCustomApplicationsEx( MFExtApplicationPlatform platform )
		{
			var result = new CustomApplications();
			result.AddRange( Store.Applications.Select( a => a.Info ) );
			return result;
		}

		public FileDownloadSession DownloadCustomApplicationBlockBegin( string applicationID )
		{
			var app = Store.Applications.FirstOrDefault( a => string.Equals( a.Info.ID, applicationID, StringComparison.OrdinalIgnoreCase ) );
			if( app == null )
				throw Errors.NotFoundError( "application " + applicationID );
			return VaultObjectFileOperations.BeginDownload( Store, app.Package );
		}

		public byte[] DownloadCustomApplicationBlock( int downloadID, int blockSize, long offset ) { return VaultObjectFileOperations.ReadBlock( Store, downloadID, blockSize, offset ); }
	}

	public interface IServerDataPushSink
	{
		void OnServerDataPush( int requestID, string jsonDataContent );
	}

	// Requests that the server pushes to the client during an operation (electronic signatures) and the client's answers.
	public class VaultServerDataPushOperations : VaultOperationsBase
	{
		internal VaultServerDataPushOperations( Vault vault ) : base( vault ) { }

		public void SetServerDataPushSink( IServerDataPushSink sink ) { Store.ToString(); vault.PushSink = sink; }

		public void SendResponse( int requestID, string response )
		{
			var s = Store;
			lock( s.Lock )
			{
				if( !s.PushResponses.ContainsKey( requestID ) )
					throw Errors.NotFoundError( "server request " + requestID );
				s.PushResponses[ requestID ] = response;
			}
		}
	}

	[Serializable]
	public class PropertyValueSuggestion
	{
		public int PropertyDef { get; internal set; }
		public TypedValue TypedValue { get; internal set; }
		public string DisplayValue { get { return TypedValue.DisplayValue; } }
		public float Quality { get; internal set; }
		public bool IsFact { get; internal set; }
		public bool IsNewValue { get; internal set; }
	}

	[Serializable]
	public class AutomaticMetadataResult
	{
		public PropertyValueSuggestions PropertyValueSuggestions { get; internal set; } = new PropertyValueSuggestions();
	}

	// Metadata suggestions come from intelligence services; the stand-in server has none, so it suggests nothing.
	public class VaultAutomaticMetadataOperations : VaultOperationsBase
	{
		internal VaultAutomaticMetadataOperations( Vault vault ) : base( vault ) { }

		public AutomaticMetadataResult GetAutomaticMetadata( IDs uploadIDs, int objectType, ObjVer objVer, PropertyValues properties, Strings providers, string customData )
		{
			Store.ToString();
			return new AutomaticMetadataResult();
		}
	}
}
