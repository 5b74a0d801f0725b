using MFilesAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

namespace CyviRel.API.Authentication
{
	[Serializable]
	class AssemblyResolver : MarshalByRefObject
	{
		private readonly string installDir;

		public AssemblyResolver(string installDir)
		{
			this.installDir = installDir;
		}

		public Assembly AssemblyResolve( object sender, ResolveEventArgs args )
		{
			var resolvedPath = Path.Combine( installDir + @"bin\anycpu", args.Name );
			if ( File.Exists( resolvedPath ) )
				return Assembly.LoadFrom( resolvedPath );
			else
				return null;
		}
	}

	/// <summary>
	/// Container class holding the results of one or more calls to <see cref="MFilesAPI.MFilesServerApplication.ConnectWithAuthenticationDataEx6"/>.
	/// </summary>
	public class AuthenticationResult
	{
		internal Dictionary<string, VaultOnServer> vaults = new Dictionary<string, VaultOnServer>();

		/// <summary>
		/// Creates and populates a new result object.
		/// </summary>
		/// <param name="application"></param>
		/// <param name="connectionType"></param>
		public AuthenticationResult( MFilesServerApplication application, MFServerConnection connectionType )
		{
			Application = application;
			ConnectionType = connectionType;
		}

		/// <summary>
		/// Queries the vaults and populates the cache of vaults.
		/// </summary>
		public void LoadVaults()
		{
			foreach ( VaultOnServer vault in Application.GetVaults() )
			{
				vaults[vault.GUID] = vault;
			}
		}

		/// <summary>
		/// The application object corresponding with this result.
		/// </summary>
		public MFilesServerApplication Application
		{
			get;
			protected set;
		}

		/// <summary>
		/// The kind of connection made to the server.
		/// </summary>
		public MFServerConnection ConnectionType
		{
			get;
			protected set;
		}

		/// <summary>
		/// A cached system for getting and enumerating vaults from the current server.
		/// </summary>
		public IEnumerable<VaultOnServer> Vaults
		{
			get
			{
				return vaults.Values;
			}
		}

		/// <summary>
		/// The authentication type used for this result.
		/// </summary>
		public MFAuthType AuthType
		{
			get;
			protected set;
		}

		/// <summary>
		/// The username used to login.
		/// </summary>
		public string Username
		{
			get;
			protected set;
		}

		/// <summary>
		/// The password used to login.
		/// </summary>
		public string Password
		{
			get;
			protected set;
		}

		/// <summary>
		/// The domain to be used when logging in.
		/// </summary>
		public string Domain
		{
			get;
			protected set;
		}

		/// <summary>
		/// The plugin that was used for this authentication.
		/// </summary>
		public string Plugin
		{
			get;
			protected set;
		}

		/// <summary>
		/// Save credentials (which can then be used to log into a vault).
		/// </summary>
		/// <param name="authType"></param>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="domain"></param>
		public void StoreCredentials(
			MFAuthType authType,
			string username,
			string password,
			string domain
			)
		{
			AuthType = authType;
			Username = username;
			Password = password;
			Domain = domain;
		}

		/// <summary>
		/// Save plugin credentials.
		/// </summary>
		/// <param name="pluginName"></param>
		/// <param name="credentials"></param>
		public void StoreCredentials(
			string pluginName,
			Dictionary<string, string> credentials
			)
		{
			Plugin = pluginName;
			Username = credentials["UserName"];
			Password = credentials["Password"];
			Domain = credentials["Domain"];

		}

		/// <summary>
		/// Gets a vault from its GUID.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public VaultOnServer GetVault( string guid )
		{
			return vaults[guid];
		}
	}

	/// <summary>
	/// An authenticator thats supports logging into an M-Files server through a credential based login
	/// and ties together MFilesServerApplication.Connect with an Authentication Plugin.
	/// </summary>
	public class Authenticator
	{
		/// <summary>
		/// Sets parameters for performing dynamic authentication by connecting directly to the M-Files Server.
		/// </summary>
		/// <param name="serverAddress">Server Address eg. localhost. If you're using named-pipe, use "."/></param>
		/// <param name="endpoint">Protocol endpoint eg. "compressed".</param>
		/// <param name="protocolSequence">Protocol sequence eg. "ncacn_ip_tcp".</param>
		/// <param name="side">Client side or server side?</param>
		public Authenticator( string serverAddress, string endpoint, string protocolSequence, AuthenticatorSide side ) : this( serverAddress, endpoint, protocolSequence, side, null ) { }

		/// <summary>
		/// Sets parameters for performing dynamic authentication by connecting directly to the M-Files Server.
		/// </summary>
		/// <param name="serverAddress">Server Address eg. localhost. If you're using named-pipe, use "."/></param>
		/// <param name="endpoint">Protocol endpoint eg. "compressed".</param>
		/// <param name="protocolSequence">Protocol sequence eg. "ncacn_ip_tcp".</param>
		/// <param name="side">Client side or server side?</param>
		/// <param name="computerName">Used to specify client's machine name. 
		/// This parameter is used when NetworkAddress is explicitly specified and LocalComputerName is null: 
		/// the explicit network address is converted to an alias.</param>
		public Authenticator( string serverAddress, string endpoint, string protocolSequence, AuthenticatorSide side, string computerName )
		{
			ServerAddress = serverAddress;
			Endpoint = endpoint;
			ProtocolSequence = protocolSequence;
			Side = side;
			ComputerName = computerName;
			PreferWindowsLogin = false; //Prefer doing a Windows login first?
			IncludeWindowsLogin = true; //Should we even try doing a direct Windows login?
			IncludeMFilesLogin = true; //Should we try doing a M-Files user login?
		}

		/// <summary>
		/// Sets the timezone on the client.
		/// If set to null, M-Files will set it to the local machine's settings.
		/// Server timezones might be set with MFLoginFlags.UseServerTimeZoneSettings.
		/// </summary>
		public TimeZoneInformation TimeZoneInformation { get; set; }

		/// <summary>
		/// Server address.
		/// </summary>
		public string ServerAddress { get; protected set; }

		/// <summary>
		/// Protocol sequence for IpTCP connections is ncacn_ip_tcp.
		/// </summary>
		public string ProtocolSequence { get; protected set; }

		/// <summary>
		/// Endpoint for IpTCP connections is "compressed".
		/// </summary>
		public string Endpoint { get; protected set; }

		/// <summary>
		/// Client or server side authentication.
		/// </summary>
		public AuthenticatorSide Side { get; protected set; }

		/// <summary>
		/// Used to specify client's machine name.
		/// This parameter is used when NetworkAddress is explicitly specified and LocalComputerName is null:
		/// the explicit network address is converted to an alias.
		/// </summary>
		public string ComputerName { get; set; }

		/// <summary>
		/// Allow authentication through plugins when performing the initial connection.
		/// If this is set to false, it's a slight optimisation.
		/// 
		/// Authentication plugins can slow down the connection process.
		/// </summary>
		public bool AllowPluginAuth { get; set; }

		/// <summary>
		/// Prefer windows login over M-Files manual login if the server supports both.
		/// </summary>
		public bool PreferWindowsLogin { get; set; }

		/// <summary>
		/// Attempt windows login.
		/// </summary>
		public bool IncludeWindowsLogin { get; set; }

		/// <summary>
		/// Attempt M-Files login.
		/// </summary>
		public bool IncludeMFilesLogin { get; set; }

		/// <summary>
		/// Connect using any plugin then fall back to M-Files+Windows login if anonymous.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="connectionData"></param>
		/// <returns></returns>
		public CombinedAuthenticationResult Connect( string username, string password, ConnectionData connectionData )
		{
			return Connect( username, password, "", connectionData );
		}

		/// <summary>
		/// Connect using any plugin then fall back to M-Files+Windows login if anonymous.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="domain"></param>
		/// <param name="connectionData"></param>
		/// <returns></returns>
		public CombinedAuthenticationResult Connect(
			string username,
			string password,
			string domain,
			ConnectionData connectionData
			)
		{
			CombinedAuthenticationResult result = new CombinedAuthenticationResult();

			var exceptions = new List<Exception>();

			string winUsername = username;
			// Fix the username if it's in domain\user format.
			if ( username.Contains( '\\' ) )
			{
				domain = username.Substring( 0, username.IndexOf( '\\' ) );
				winUsername = username.Substring( domain.Length + 1 );
			}

			try
			{
				AuthenticationResult pluginLogin = TryPluginConnect( winUsername, password, domain, connectionData );
				if ( pluginLogin != null )
				{
					pluginLogin.LoadVaults();
					result.AddResult( pluginLogin );
				}
			}
			catch ( Exception e )
			{
				exceptions.Add( e );
			}

			var logons = new List<Func<AuthenticationResult>>();
			if ( IncludeMFilesLogin ) logons.Add( () => { return Connect( MFAuthType.MFAuthTypeSpecificMFilesUser, winUsername, password, domain, connectionData ); } );
			if ( IncludeWindowsLogin ) logons.Add( () => { return Connect( MFAuthType.MFAuthTypeSpecificWindowsUser, winUsername, password, domain, connectionData ); } );
			if ( PreferWindowsLogin ) logons.Reverse();

			foreach ( var logon in logons )
			{
				try
				{
					var login = logon();
					login.LoadVaults();
					result.AddResult( login );
				}
				catch ( Exception e )
				{
					exceptions.Add( e );
				}
			}

			// Set the vaults on the combined results.
			result.PopulateVaults();

			if ( result.Anonymous && !result.Vaults.Any() )
				throw new CombinedAuthenticationException( exceptions );

			return result;
		}

		/// <summary>
		/// Connects directly to the M-Files server without authentication plugin support.
		/// </summary>
		/// <param name="authType">Type of the authentication used.</param>
		/// <param name="username">Username</param>
		/// <param name="password">Password</param>
		/// <param name="domain">Domain</param>
		/// <param name="connectionData">Connections properties</param>
		/// <returns>The details about the authentication.</returns>
		public AuthenticationResult Connect(
			MFAuthType authType,
			string username,
			string password,
			string domain,
			ConnectionData connectionData
			)
		{
			var server = new MFilesServerApplication();

			if ( TimeZoneInformation != null )
				connectionData.TimeZone = TimeZoneInformation;
			connectionData.ProtocolSequence = ProtocolSequence;
			connectionData.NetworkAddress = ServerAddress;
			connectionData.Endpoint = Endpoint;
			connectionData.LocalComputerName = ComputerName;
			connectionData.AllowUsingAuthenticationPlugins = AllowPluginAuth;
			connectionData.ClientCulture = System.Globalization.CultureInfo.CurrentUICulture.Name;

			var connection = server.ConnectEx7(
				connectionData,
				authType,
				username,
				password,
				domain,
				null
				);

			var result = new AuthenticationResult( server, connection );
			result.StoreCredentials( authType, username, password, domain );
			return result;
		}

		/// <summary>
		/// Try to do a plugin-based connection to the server.
		/// </summary>
		/// <param name="username"></param>
		/// <param name="password"></param>
		/// <param name="domain"></param>
		/// <param name="connectionData"></param>
		/// <returns></returns>
		protected AuthenticationResult TryPluginConnect(
			string username,
			string password,
			string domain,
			ConnectionData connectionData
			)
		{
			var server = new MFilesServerApplication();

			var directWindowsAcca = MFLoginAccountType.MFLoginAccountTypeWindows; //Login as Windows user
			var directMFilesAcca = MFLoginAccountType.MFLoginAccountTypeMFiles; //Login as M-Files user

			var windowsPlugins = server.GetAuthenticationPluginInformation(
				null,
				domain,
				null,
				connectionData.LogicalTargetServer,
				directWindowsAcca,
				null,
				ProtocolSequence,
				ServerAddress,
				Endpoint
				);

			var mfilesPlugins = server.GetAuthenticationPluginInformation(
				null,
				domain,
				null,
				connectionData.LogicalTargetServer,
				directMFilesAcca,
				null,
				ProtocolSequence,
				ServerAddress,
				Endpoint
				);

			int pluginMFilesIndex = mfilesPlugins.Cast<PluginInfo>().ToList().FindIndex( x => x.AssemblyName == "MFiles.AuthenticationProviders.LDAP" );
			int pluginWindowsIndex = windowsPlugins.Cast<PluginInfo>().ToList().FindIndex( x => x.AssemblyName == "MFiles.AuthenticationProviders.LDAP" );

			// If we found the LDAP DLL in the collection of plugins, actually use them.
			if ( pluginMFilesIndex >= 0 || pluginWindowsIndex >= 0 )
			{
				var credentials = new Dictionary<string, string>()
                {
                    { "UserName", username },
                    { "Password", password },
                    { "Domain", domain }
                };

				if ( pluginWindowsIndex >= 0 )
				{
					try
					{
						IncludeWindowsLogin = false;
						return Connect( server, windowsPlugins[ pluginWindowsIndex + 1 ], credentials, connectionData );
					}
					catch ( Exception winExc )
					{
						IncludeWindowsLogin = true;
						if ( pluginMFilesIndex >= 0 )
						{
							try
							{
								IncludeMFilesLogin = false;
								return Connect( server, mfilesPlugins[ pluginMFilesIndex + 1 ], credentials, connectionData );
							}
							catch ( Exception mfilesException )
							{
								IncludeMFilesLogin = true;
								throw mfilesException;
							}
						}
						throw winExc;
					}
				}
				else
				{
					try
					{
						IncludeMFilesLogin = false;
						return Connect( server, mfilesPlugins[ pluginMFilesIndex + 1 ], credentials, connectionData );
					}
					catch ( Exception mfilesException )
					{
						IncludeMFilesLogin = true;
						throw mfilesException;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Attempt connection using an authentication plugin.
		/// </summary>
		/// <param name="app"></param>
		/// <param name="pluginInfo"></param>
		/// <param name="credentials"></param>
		/// <param name="connectionData"></param>
		/// <returns></returns>
		public AuthenticationResult Connect(
			MFilesServerApplication app,
			PluginInfo pluginInfo,
			Dictionary<string, string> credentials,
			ConnectionData connectionData
			)
		{
			var version = app.GetAPIVersion();
			var registryKey = string.Format( "Software\\Motive\\M-Files\\{0}", version.Display );
			var path = Path.Combine( PRIVITOR.Utils.RegistryHelper.ReadRegValue( PRIVITOR.Utils.RegistryHelper.HKEY_LOCAL_MACHINE, PRIVITOR.Utils.RegistryHelper.enumRegistryAccessFlags.REG_READ, registryKey, "InstallDir" ).GetValue().ToString(), @"Bin\anycpu", pluginInfo.AssemblyName + ".dll" );

			var pluginAssembly = Assembly.LoadFrom( path );
			var pluginType = pluginAssembly.GetTypes().Single( t => typeof( MFiles.AuthenticationProviders.IClientAuthentication ).IsAssignableFrom( t ) );
			var configuration = GetDictionary( pluginInfo.Configuration as NamedValues );

			var useClientSidePlugin =
				!configuration.Contains( "UseClientSidePlugin" )
				|| configuration[ "UseClientSidePlugin" ].ToLower() == "true";

			configuration[ "CurrentWindowsUser" ] = "false";

			MFiles.AuthenticationProviders.IClientAuthentication plugin = (MFiles.AuthenticationProviders.IClientAuthentication)pluginType.GetConstructor( Type.EmptyTypes ).Invoke( null );

			string attempt = "";
			MFiles.AuthenticationProviders.IStringDictionary authentication = GetDictionary( credentials );
			NamedValues internalAuthentication = null;
			MFilesAPI.AuthenticationResult result = null;
			int steps = 0;
			do
			{
				if ( result != null )
				{
					authentication = GetDictionary( result.Intermediate.AuthenticationData );
					attempt = result.Intermediate.AttemptIdentifier;
				}

				var usePlugin = ( configuration.Contains( "UseStandardMFilesLoginDialog" ) && configuration[ "UseStandardMFilesLoginDialog" ].ToLower() == "true" );

				if ( useClientSidePlugin && usePlugin )
				{
					bool cancelled = false;
					var authResult = plugin.Authenticate( authentication, configuration, ref cancelled );
					internalAuthentication = GetValues( authResult );
				}
				else
				{
					internalAuthentication = GetValues( authentication );
				}

				if ( TimeZoneInformation != null )
					connectionData.TimeZone = TimeZoneInformation;

				connectionData.ProtocolSequence = ProtocolSequence;
				connectionData.NetworkAddress = ServerAddress;
				connectionData.Endpoint = Endpoint;
				connectionData.LocalComputerName = ComputerName;
				connectionData.AllowUsingAuthenticationPlugins = true;
				connectionData.ClientCulture = System.Globalization.CultureInfo.CurrentUICulture.Name;

				result = app.ConnectWithAuthenticationDataEx6( //Call the actual connection
					connectionData, //This defines our connection
					pluginInfo,
					internalAuthentication,
					attempt
					);

				steps++;
			}
			while ( result.Intermediate != null && steps < 100 );

			if ( result.ServerFinal == null )
				throw new Exception( "Step limit exceeded" );

			var finalResult = new AuthenticationResult( app, result.ServerFinal.ServerConnection );
			finalResult.StoreCredentials(
				pluginInfo.Name,
				credentials
				);
			return finalResult;
		}

		private MFiles.AuthenticationProviders.StringDictionary GetDictionary( Dictionary<string, string> dict )
		{
			var dictionary = new MFiles.AuthenticationProviders.StringDictionary();
			foreach ( var pair in dict )
			{
				dictionary[ pair.Key ] = pair.Value;
			}
			return dictionary;
		}

		private MFiles.AuthenticationProviders.IStringDictionary GetDictionary( NamedValues values )
		{
			var dictionary = new MFiles.AuthenticationProviders.StringDictionary();

			for ( int i = 0; i < values.Names.Count; i++ )
			{
				var key = values.Names[ i + 1 ];
				dictionary[ key ] = (string)values[ key ];
			}
			return dictionary;
		}

		private NamedValues GetValues( MFiles.AuthenticationProviders.IStringDictionary dictionary )
		{
			var namedValues = new NamedValues();
			for ( int i = 0; i < dictionary.Keys.Count; i++ )
			{
				var key = dictionary.Keys[ i ];
				namedValues[ key ] = dictionary[ key ];
			}
			return namedValues;
		}
	}

	/// <summary>
	/// Exception detailing errors authenticating with the server.
	/// </summary>
	[Serializable]
	public class CombinedAuthenticationException : Exception
	{
		/// <summary>
		/// Combined exception message.
		/// </summary>
		/// <param name="exceptions"></param>
		public CombinedAuthenticationException( IEnumerable<Exception> exceptions ) : this( exceptions.ToArray() ) { }

		/// <summary>
		/// Combined exception message with shortened message inner messages put in the combined string.
		/// </summary>
		/// <param name="exceptions"></param>
		public CombinedAuthenticationException( params Exception[] exceptions ) : this( string.Join( "\n\n", exceptions.Select( e => e.Message.Substring( 0, e.Message.IndexOf( "." ) + 1 == 0 ? e.Message.Length : e.Message.IndexOf( "." ) + 1 ) ).ToArray() ), exceptions ) { }

		/// <summary>
		/// Set a combined exception failure message with inner authentication exceptions.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="exceptions"></param>
		public CombinedAuthenticationException( string message, params Exception[] exceptions ) : base( message, exceptions.FirstOrDefault() ) { Exceptions = exceptions; }

		/// <summary>
		/// List of all inner authentication exceptions
		/// </summary>
		public IEnumerable<Exception> Exceptions { get; set; }
	}

	/// <summary>
	/// Authentication plugins don't work server-side on non-Windows platforms.
	/// </summary>
	class SideNotSupportedException : Exception
	{
		/// <summary>
		/// Pass a failure message in.
		/// </summary>
		/// <param name="message"></param>
		public SideNotSupportedException( string message ) : base( message ) { }
	}

	/// <summary>
	/// Container class holding the results of one or more calls to <see cref="MFilesAPI.MFilesServerApplication.ConnectWithAuthenticationDataEx6"/>.
	/// </summary>
	public class CombinedAuthenticationResult
	{
		/// <summary>
		/// Save a result.
		/// </summary>
		/// <param name="result"></param>
		public void AddResult( AuthenticationResult result )
		{
			( result.ConnectionType == MFServerConnection.MFServerConnectionAuthenticated ? authenticatedResults : anonymousResults ).Add( result );
		}

		/// <summary>
		/// Populate the vaults from the results' authentication.
		/// </summary>
		public void PopulateVaults()
		{
			vaultsByGuid.Clear();
			vaults.Clear();

			foreach ( AuthenticationResult result in Results )
			{
				foreach ( VaultOnServer vault in result.Vaults )
				{
					var upperGuid = vault.GUID.ToUpperInvariant();
					if ( !vaultsByGuid.ContainsKey( upperGuid ) ) vaultsByGuid[ upperGuid ] = new List<KeyValuePair<AuthenticationResult, VaultOnServer>>();
					vaultsByGuid[ upperGuid ].Add( new KeyValuePair<AuthenticationResult, VaultOnServer>( result, vault ) );
				}
			}

			foreach ( var vault in vaultsByGuid )
				vaults.Add( vault.Value.First().Value );

			if ( Results.Count() > 0 )
				ActiveResult = Results.First();
		}

		/// <summary>
		/// The currently active result (tied to the Vault property getter).
		/// </summary>
		public AuthenticationResult ActiveResult { get; protected set; }

		/// <summary>
		/// Results returned by M-Files.
		/// </summary>
		public IEnumerable<AuthenticationResult> Results
		{
			get
			{
				return authenticatedResults.Union( anonymousResults );
			}
		}

		/// <summary>
		/// Vaults from every user.
		/// </summary>
		public IEnumerable<VaultOnServer> Vaults
		{
			get
			{
				return vaults;
			}
		}

		/// <summary>
		/// Authenticated server application.
		/// </summary>
		public MFilesServerApplication Application
		{
			get
			{
				if ( ActiveResult != null )
					return ActiveResult.Application;
				else
					return null;
			}
		}

		/// <summary>
		/// Whether the result has only ever been anonymous.
		/// </summary>
		public bool Anonymous
		{
			get
			{
				return Results.All( r => r.ConnectionType != MFServerConnection.MFServerConnectionAuthenticated );
			}
		}

		/// <summary>
		/// Private list of authenticated results.
		/// </summary>
		private List<AuthenticationResult> authenticatedResults = new List<AuthenticationResult>();

		/// <summary>
		/// Private list of anonymous results.
		/// </summary>
		private List<AuthenticationResult> anonymousResults = new List<AuthenticationResult>();

		/// <summary>
		/// Returns the vault object queried by GUID.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public VaultOnServer GetVault( string guid )
		{
			return vaultsByGuid[ guid ][ 0 ].Value;
		}

		/// <summary>
		/// Logs into the server on the vault at GUID.
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public Vault LogIn( string guid )
		{
			var exceptions = new List<Exception>();

			guid = guid.ToUpperInvariant();

			if ( vaultsByGuid.ContainsKey( guid ) )
			{
				foreach ( var vault in vaultsByGuid[ guid ] )
				{
					try
					{
						var ret = vault.Value.LogInEx( false );
						ActiveResult = vault.Key;
						return ret;
					}
					catch ( Exception e )
					{
						exceptions.Add( e );
					}
				}
			}
			else
			{
				var vmgr = new MFResourceManager();
				var msg = vmgr.LoadResourceString( 0, 20032 );
				exceptions.Add( new Exception( msg ) );
			}

			throw new CombinedAuthenticationException( exceptions );
		}

		/// <summary>
		/// Private list of authenticated vaults.
		/// </summary>
		private List<VaultOnServer> authenticatedVaults = new List<VaultOnServer>();

		/// <summary>
		/// Private list of anonymous vaults.
		/// </summary>
		private List<VaultOnServer> anonymousVaults = new List<VaultOnServer>();

		/// <summary>
		/// List of all vaults.
		/// </summary>
		private List<VaultOnServer> vaults = new List<VaultOnServer>();

		/// <summary>
		/// A list of vaults by GUID.
		/// </summary>
		private Dictionary<string, List<KeyValuePair<AuthenticationResult, VaultOnServer>>> vaultsByGuid = new Dictionary<string, List<KeyValuePair<AuthenticationResult, VaultOnServer>>>();
	}

	/// <summary>
	/// Enumeration defining server/client-side authentication.
	/// </summary>
	public enum AuthenticatorSide
	{
		/// <summary>
		/// The authenticator code runs on the client side of the connection.
		/// </summary>
		Client,

		/// <summary>
		/// The authenticator code runs on the server side of the connection.
		/// Since the server uses native Windows authentication API, this is only supported on Windows servers.
		/// </summary>
		Server
	}
}
