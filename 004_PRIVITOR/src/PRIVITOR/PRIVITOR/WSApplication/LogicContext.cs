/*
 * Builds the per-request context that links an ASP.NET request to an M-Files server connection and
 * vault. Acquire tries four credential parsers in a fixed order and normalizes the vault GUID. It
 * then takes the global session lock and either reuses a cached PRIVITORSession found under a key
 * built from every credential field, or logs in through LogIn and LogInToVault and caches the new
 * session with sliding expiration. Most properties read and write that session's dictionary, so
 * every context built over one session shares its connection, plugin data and settings. Per-user
 * lock objects live in the ASP.NET application state. A static flag set while parsing a token
 * changes which settings LogIn uses.
 */
using System;
using System.Linq;
using System.Web;
using MFilesAPI;
using System.Security.Principal;
using BriviNor.Context;
using BriviNor.Context.Connection;
using BriviNor.Utils;
using BriviNor.Extension;
using BriviNor.Structs.Input;
using MFiles.AuthenticationProviders;
using PRIVITOR;
using PRIVITOR.Utils;
using System.Web.Caching;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Threading;
using BriviNor;
using BriviNor.Structs;
using BriviNor.Exceptions;

namespace MivaLia
{
    /// <summary>
    /// Properties such as Connection, UsedPlugin and AuthenticationToken are views over the
    /// PRIVITORSession dictionary rather than instance fields. Several LogicContext objects built
    /// from the same cached session therefore see and change the same login state.
    /// </summary>
    public class LogicContext : IDisposable, ILogicContext
    {
        /// <summary>
        /// The parsers run in this order and the first non-null result wins: an encoded token, then
        /// an existing vault session or username and password, then a SCIM bearer token, then a
        /// generic bearer token. The token and bearer parsers throw instead of returning null when
        /// they fail, so the later parsers are not tried.
        /// </summary>
        public static LogicContext Acquire(HttpContext context)
        {
            Authentication auth = GetAuthenticationFromToken(context) ??
                                  GetAuthenticationFromRequest(context) ??
                                  GetScimAuthorizationFromToken(context) ??
                                  GetAuthorizationFromToken(context);

            if (auth == null)
            {
                // With no credentials the context is bound to the default session of the current
                // ASP.NET session, and nothing is logged in.
                return new LogicContext(context);
            }

            // The GUID is wrapped in braces only when it is not empty, so indexing the first and
            // last characters is in range. For example, "abc" becomes "{abc}" and "{abc" becomes
            // "{abc}".
            if (!string.IsNullOrEmpty(auth.VaultGuid))
            {
                if (auth.VaultGuid[0] != '{')
                {
                    auth.VaultGuid = "{" + auth.VaultGuid;
                }

                if (auth.VaultGuid[auth.VaultGuid.Length - 1] != '}')
                {
                    auth.VaultGuid = auth.VaultGuid + "}";
                }
            }



            // For SSO, the username is replaced with the string SID of the Windows identity on
            // HttpContext.Current. This is what separates the cache keys of different Windows
            // users. A request without a Windows identity fails here.
            if (auth.authenticationType == Authentication.AuthType.SSO)
            {
                // Get the windows user
                WindowsIdentity user = HttpContext.Current.User.Identity as WindowsIdentity;
                if (user == null || user.User == null)
                    throw new AuthenticationFailedException();

                // Login to M-Files using Windows (integrated) authentication
                auth.Username = user.User.Value;
            }

            // Get the session cache key.
            string cacheKey = GetSessionCacheKey(auth, context);

            // Lookup, login and insert all happen under one global lock. A second request with the
            // same credentials waits and then finds the session cached instead of logging in
            // again.
            lock (PRIVITORSession.GlobalSessionLock)
            {
                // Check whether our session is already cached.
                PRIVITORSession session = (PRIVITORSession)context.Cache.Get(cacheKey);
                LogicContext ctx;
                // On a cache hit no login takes place. Only the cache key and the read-only flags
                // below are applied to the shared session.
                if (session != null)
                {
                    // Cached version found ... let's use that instead :)
                    ctx = new LogicContext(context, session) {SessionCacheKey = cacheKey};
                }
                else
                {
                    // No luck -- we have to log in the server.						
                    session = new PRIVITORSession();

                    // The constructor runs InitSession, which clears AuthenticationToken and
                    // Connection when the session is new. LogIn and the token assignment must
                    // therefore come after it.
                    ctx = new LogicContext(context, session);
                    ctx.LogIn(auth);
                    ctx.AuthenticationToken = auth;

                    // If the vault login throws, the context is returned before the cache insert
                    // and without SessionCacheKey. The next request with the same credentials then
                    // logs in from scratch.
                    try
                    {
                        if (!string.IsNullOrEmpty(auth.VaultGuid))
                        {
                            ctx.LogInToVault(auth.VaultGuid);
                            // The flag is static, so this reset is seen by every later LogIn in
                            // the process until another token request sets it again.
                            isEmbedAuthentication = false;
                            if (ctx.Vault != null)
                            {
                                // The vault is kept in the session so that SessionRemovedCallback
                                // can log it out when the cache entry expires.
                                session["Vault"] = ctx.Vault;
                            }
                        }
                    }
                    catch
                    {
                        return ctx;
                    }

                    // Cache, so that we can use the same session later.
                    int timeout = default(int);
                    // The timeout is the ASP.NET session timeout in minutes and is used as a
                    // sliding expiration. A value of 20 keeps the entry for 20 minutes after its
                    // last access, after which the removal callback runs.
                    if (context != null && context.Session != null)
                        timeout = context.Session.Timeout;
                    if (timeout > 0)
                    {
                        context.Cache.Insert(cacheKey,
                           session,
                           null,
                           Cache.NoAbsoluteExpiration,
                           new TimeSpan(0, timeout, 0),
                           CacheItemPriority.High,
                           SessionRemovedCallback);
                    }
                    else
                    {
                        // When there is no session timeout, the entry is stored with no expiration
                        // and no removal callback.
                        context.Cache[cacheKey] = session;
                    }

                    ctx.SessionCacheKey = cacheKey;
                }

                // A request without a session ID makes the shared session read-only. The Settings
                // getter then stops caching into it. Because the session object is shared, this
                // flag also applies to other contexts that hold it.
                ctx.ReadOnlySession = auth.SessionID == null;
                ctx.ReadOnly = auth.ReadOnly;

                return ctx;
            }
        }

        /// <summary>
        /// Every credential field is part of the key, together with the URL-encoded authority and
        /// application path. Any difference in user, password, vault, computer name, session ID,
        /// plugin or token therefore gives a separate cached session. Null fields are formatted as
        /// empty text, for example "u=user1&amp;p=...&amp;v={abc}&amp;...&amp;evsid=".
        /// </summary>
        public static string GetSessionCacheKey(Authentication auth, HttpContext context)
        {
            string server = Helper.GetCurrentAuthority(context.Request);
            string path = context.Request.ApplicationPath;
            string id = server + path;
            return string.Format("Session:u={0}&p={1}&d={2}&t={3}&v={4}&c={5}&url={6}&e={7}&m={8}&id={9}&pc={10}&token={11}&baseUrl={12}&evsid={13}",
                                 auth.Username, auth.Password, auth.Domain, auth.AuthenticationType, auth.VaultGuid,
                                 auth.ComputerName, auth.URL, auth.Expiration, auth.Method, auth.SessionID, auth.Plugin, auth.AuthenticationData, Helper.UrlEncode(id), auth.ExistingVaultSessionID);
        }

        /// <summary>
        /// LogIn splits this on ':' and passes element 2 and element 1 to the plugin information
        /// call, and also uses the whole string as the plugin's "Scope" configuration value.
        /// </summary>
        private static readonly string scimScope = "Windows:<provisioning>:scim:";

        /// <summary>
        /// Used as the plugin name for SCIM logins.
        /// </summary>
        private static readonly string scimConfName = "AAD.SCIM";

        /// <summary>
        /// Each value is looked up by a header name and a parameter name through
        /// Helper.GetRequestParameter. Returns null when neither an existing vault session ID nor a
        /// username with a non-null password is present.
        /// </summary>
        private static Authentication GetAuthenticationFromRequest(HttpContext context)
        {
            string username = Helper.GetRequestParameter(context, "X-Username", "username");
            string password = Helper.GetRequestParameter(context, "X-Password", "password");
            string existingVaultSessionID = Helper.GetRequestParameter(context, Helper.HttpHeaderExistingVaultSessionId, "sessionID");

            var auth = new Authentication();
            // An existing vault session takes priority over username and password. It is
            // URL-decoded only when it contains '%', so a value that is already decoded is not
            // decoded twice.
            if (!string.IsNullOrEmpty(existingVaultSessionID))
            {
                if (existingVaultSessionID.Contains("%"))
                {
                    existingVaultSessionID = HttpUtility.UrlDecode(existingVaultSessionID);
                }
                auth.ExistingVaultSessionID = existingVaultSessionID;
                auth.AuthenticationType = "existingvaultsession";
            }
            else if (!string.IsNullOrEmpty(username) && password != null)
            {
                auth.Username = username;
                auth.Password = password;

                bool windowsUser;
                // When windowsUser parses as a boolean, the authType parameter is ignored, and the
                // domain is read only when the value is true. Otherwise authType defaults to
                // "automatic". An unknown value such as "kerberos" leaves AuthenticationType
                // unset.
                if (Boolean.TryParse(Helper.GetRequestParameter(context, "X-WindowsUser", "windowsUser"), out windowsUser))
                {
                    auth.WindowsUser = windowsUser;
                    if (auth.WindowsUser.Value)
                    {
                        auth.Domain = Helper.GetRequestParameter(context, "X-Domain", "domain");
                    }
                }
                else
                {
                    var authType = Helper.GetRequestParameter(context, "X-AuthType", "authType") ?? "automatic";
                    if (new[] { "mfiles", "windows", "sso", "automatic" }.Contains(authType.ToLower()))
                    {
                        auth.AuthenticationType = authType.ToLower();
                    }
                }
            }
            else
            {
                return null;
            }

            // Vault, computer name and session ID are read for both the existing-session branch
            // and the password branch.
            auth.VaultGuid = Helper.GetRequestParameter(context, "X-Vault", "vault");
            auth.ComputerName = Helper.GetRequestParameter(context, "X-ComputerName", "computername");
            auth.SessionID = Helper.GetRequestParameter(context, "X-SessionID", "sessionID");
            return auth;
        }

        /// <summary>
        /// The token is decoded by Authentication.Decode. A vault from the request only fills an
        /// empty token vault, while a computer name or session ID from the request replaces the
        /// token's value. Any failure becomes a ForbiddenException, which stops Acquire from trying
        /// the other parsers.
        /// </summary>
        private static Authentication GetAuthenticationFromToken(HttpContext context)
        {
            string token = Helper.GetRequestParameter(context, "X-Authentication", "auth");
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }

            try
            {
                // Set before decoding, so the static flag is true even when the token turns out to
                // be invalid.
                isEmbedAuthentication = true;
                var auth = Authentication.Decode(token);
                if (string.IsNullOrEmpty(auth.VaultGuid))
                {
                    auth.VaultGuid = Helper.GetRequestParameter(context, "X-Vault", "vault");
                }
                var computer = Helper.GetRequestParameter(context, "X-ComputerName", "computername");
                if (!string.IsNullOrEmpty(computer))
                {
                    auth.ComputerName = computer;
                }
                var sessionID = Helper.GetRequestParameter(context, "X-SessionID", "sessionID");
                if (!string.IsNullOrEmpty(sessionID))
                {
                    auth.SessionID = sessionID;
                }
                return auth;
            }
            catch (Exception e)
            {
                throw new ForbiddenException(I18n.GetString("Login.ErrorTokenBasedAuthenticationFailed"), e);
            }
        }

        /// <summary>
        /// Applies only to paths under "/REST/scim/" that carry a header starting with "bearer" in
        /// any case. The vault is not set here; LogIn resolves it from the request URI. Any
        /// exception is turned into UnauthorizedAccessException.
        /// </summary>
        private static Authentication GetScimAuthorizationFromToken(HttpContext context)
        {
            try
            {
                Authentication auth = null;
                string autHeader = Helper.GetRequestHeaderValue(context.Request.Headers, "Authorization");
                if (context.Request.Url.AbsolutePath.StartsWith("/REST/scim/") && !string.IsNullOrEmpty(autHeader) &&
                    autHeader.StartsWith("bearer", StringComparison.InvariantCultureIgnoreCase))
                    {
                        auth = new Authentication();
                        auth.AuthenticationType = "Scim";
                        auth.Plugin = scimConfName;
                        if (autHeader.StartsWith("Bearer ", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Only a "Bearer " prefix with a space is stripped, which is seven
                            // characters. A header such as "bearerXYZ" is stored whole.
                            autHeader = autHeader.Substring(7);
                        }
                        auth.AuthenticationData = autHeader;
                    }

                return auth;
            }
            catch
            {
                throw new System.UnauthorizedAccessException();
            }
           
        }

        /// <summary>
        /// Handles any bearer header, because SCIM paths already returned in the previous parser.
        /// When no plugin can be chosen, the method returns null and Acquire falls back to an
        /// anonymous context.
        /// </summary>
        private static Authentication GetAuthorizationFromToken(HttpContext context)
        {
            try
            {
                Authentication auth = null;

                string autHeader = Helper.GetRequestHeaderValue(context.Request.Headers, "Authorization");
                if (!string.IsNullOrEmpty(autHeader) &&
                    autHeader.StartsWith("bearer", StringComparison.InvariantCultureIgnoreCase))
                {
                    // An authorization attempt using a protocol with the "OAuth 2.0" prefix.
                    var plugins = PluginCollection.Acquire(context, new Options(null));

                    // An explicit authconfig parameter names the plugin directly. Otherwise the
                    // first plugin whose "Protocol" configuration equals the protocol parameter is
                    // used, and the protocol defaults to "OAuth 2.0".
                    string pluginToken = Helper.GetRequestParameter(context, "X-AuthConfig", "authconfig");
                    if (string.IsNullOrEmpty(pluginToken))
                    {
                        string protocol = Helper.GetRequestParameter(context, "X-Protocol", "protocol");
                        if (string.IsNullOrEmpty(protocol))
                        {                            
                            protocol = "OAuth 2.0";
                        }
                        BriviNor.Context.PluginInstance pluginInstance = plugins.Values
                            .FirstOrDefault(p => p.Configuration.GetValueOrDefault("Protocol", "") == protocol);
                        if (pluginInstance != null)
                        {
                            pluginToken = pluginInstance.PluginInfo.Name;
                        }
                    }

                    if (!string.IsNullOrEmpty(pluginToken))
                    {
                        auth = new Authentication();
                        auth.AuthenticationType = "Plugin";
                        auth.Plugin = pluginToken;
                        auth.VaultGuid = Helper.GetRequestParameter(context, "X-Vault", "vault");
                        auth.ComputerName = Helper.GetRequestParameter(context, "X-ComputerName", "computername");
                        auth.SessionID = Helper.GetRequestParameter(context, "X-SessionID", "sessionID");
                        if (autHeader.StartsWith("Bearer ", StringComparison.InvariantCultureIgnoreCase))
                        {
                            autHeader = autHeader.Substring(7);
                        }
                        auth.AuthenticationData = autHeader;
                    }
                }

                return auth;
            }
            catch
            {
                throw new System.UnauthorizedAccessException();
            }
        }

        /// <summary>
        /// Static and so shared by all requests and threads. Token parsing sets it, and a
        /// successful vault login in Acquire clears it. LogIn reads it to choose between settings
        /// built from the token's vault and the current Settings.
        /// </summary>
        private static bool isEmbedAuthentication = false;
        private HttpApplicationState m_Application;
        /// <summary>
        /// Backing store for all session-held properties. It stays null when no session is passed
        /// and no ASP.NET session exists.
        /// </summary>
        private PRIVITORSession m_Session;
        // This should be dictionary if threading needs to be supported.
        private Options m_optionsCache;

        private LogicContext(HttpContext context) : this(context, null)
        {
        }

        /// <summary>
        /// When an ASP.NET session exists and no session is given, the per-user "defaultSession" is
        /// reused, or created once under the global lock and marked IsDefaultContext. InitSession
        /// runs whenever an ASP.NET session exists, including for sessions that came from the
        /// cache.
        /// </summary>
        private LogicContext(HttpContext context, PRIVITORSession session)
        {
            // Set the HTTP context.
            this.HttpContext = context;

            // Application is always in use.
            this.m_Application = context.Application;

            // Session is only used if user is logged in.
            this.m_Session = session;

            if (System.Web.HttpContext.Current.Session != null)
            {
                if (this.m_Session == null)
                {
                    lock (PRIVITORSession.GlobalSessionLock)
                    {
                        this.m_Session = (PRIVITORSession)System.Web.HttpContext.Current.Session["defaultSession"];
                        if (this.m_Session == null)
                        {
                            this.m_Session = new PRIVITORSession();
                            this.m_Session["IsDefaultContext"] = true;
                            System.Web.HttpContext.Current.Session["defaultSession"] = this.m_Session;
                        }
                    }
                }

                InitSession();
            }
        }

        /// <summary>
        /// The vault is logged out only when the entry expired. Other removal reasons leave the
        /// vault as it is. A missing or wrongly typed "Vault" entry is ignored.
        /// </summary>
        public static void SessionRemovedCallback(string key, object value, CacheItemRemovedReason reason)
        {
            PRIVITORSession session = value as PRIVITORSession;

            if (session != null)
            {
                if (reason == CacheItemRemovedReason.Expired)
                {
                    MFilesAPI.Vault vault = null;
                    try
                    {
                        vault = (MFilesAPI.Vault)session["Vault"];
                    }
                    catch (Exception)
                    {
                    }

                    if (vault != null && vault.LoggedIn)
                        vault.LogOutSilent();
                }
            }
        }

        /// <summary>
        /// Uses a double check: the flag is read first without a lock and again under the writer
        /// lock, so only one caller loads the defaults. GetOrAdd stores false when the key is
        /// missing. Read-only mode is lifted during the load so that LoadDefaultSessionSettings can
        /// write, and it is restored afterwards.
        /// </summary>
        public void InitSession()
        {
            if ((bool)this.Session.GetOrAdd("isInitialized", s => false))
                return;

            var writerLock = AcquireWriterLock();
            try
            {
                if ((bool)this.Session.GetOrAdd("isInitialized", s => false))
                    return;

                // Allow us to maintain the values.
                var readOnly = ReadOnlySession;
                ReadOnlySession = false;

                // A fresh lock object is published under "RegistryLock" for each initialization,
                // and the defaults are loaded while holding it.
                var registryLock = new object();
                this.Session["RegistryLock"] = registryLock;

                lock (registryLock)
                {
                    // Load default settings.
                    LoadDefaultSessionSettings();

                    this.Session["isInitialized"] = true;
                    ReadOnlySession = readOnly;
                }
            }
            finally
            {
                writerLock();
            }
        }

        /// <summary>
        /// For Automatic the order is M-Files user, then Windows user. It becomes Windows, then
        /// M-Files when the system LoginMode setting is on or the username looks like a Windows
        /// name. Windows gives only the Windows type, and any other type gives only the M-Files
        /// type.
        /// </summary>
        public List<MFAuthType> GetAuthTypePriority(Authentication auth)
        {
            var result = new List<MFAuthType>();
            if (auth.authenticationType == Authentication.AuthType.Automatic)
            {
                result.Add(MFAuthType.MFAuthTypeSpecificMFilesUser);
                result.Add(MFAuthType.MFAuthTypeSpecificWindowsUser);

                if ((Settings.SystemLevel.LoginMode) || (auth.IsWindowsUsername))
                    result.Reverse();
            }
            else
            {
                result.Add(auth.authenticationType == Authentication.AuthType.Windows ? MFAuthType.MFAuthTypeSpecificWindowsUser : MFAuthType.MFAuthTypeSpecificMFilesUser);
            }

            return result;
        }

        /// <summary>
        /// Login to server application
        /// </summary>
        public MFServerConnection LogIn(Authentication auth)
        {
            // The branches are tested in order: existing vault session, SCIM with a token, every
            // type other than SSO and Plugin, plugin with data, then SSO without a plugin.
            // Anything left over, such as SSO with a plugin name or a plugin without data, throws
            // NotSupportedException. The branches without a user mode return 0.
            var authority = Helper.GetCurrentAuthority();

            // After SetConnection, the Vault getter resolves a vault from the X-Active-Vault
            // parameter or the connection default, and that vault is logged in.
            if (auth.authenticationType == Authentication.AuthType.ExistingVaultSession)
            {
                var connection = new ExistingVaultSessionConnection(Options, auth.ExistingVaultSessionID);
                
                SetConnection(connection);

                // Log in to the default vault, if that is defined.
                if (Vault != null)
                {
                    LogInToVault(Vault.GetGUID());
                }

                return 0;
            }
            if (auth.authenticationType == Authentication.AuthType.Scim && !string.IsNullOrEmpty(auth.AuthenticationData))
            {
                auth.VaultGuid = Helper.GetVaultByURI(this, HttpContext.Current.Request);
                // Braces are added only when the first character is not '{'. For example, "abc"
                // becomes "{abc}".
                if (!string.IsNullOrEmpty(auth.VaultGuid) && auth.VaultGuid[0] != '{')
                {
                    auth.VaultGuid = "{" + auth.VaultGuid + "}";
                }

                var pluginInfo = new PluginInfoClass();
                pluginInfo.Name = auth.Plugin;
                pluginInfo.Configuration = new NamedValuesClass();
                pluginInfo.ConfigurationSource = new NamedValuesClass();
                pluginInfo.ConfigurationSource.Value["Scope"] = scimScope;
                pluginInfo.ConfigurationSource.Value["VaultGUID"] = auth.VaultGuid;
                
                var plugin = new PluginInstance(pluginInfo, null, this.Options.Endpoint);

                var app = new MFilesServerApplication();
                var values = new NamedValues();
                values.Value["Token"] = auth.AuthenticationData;

                var splittedScope = scimScope.Split(':');
                // With the scope split on ':', element 2 ("scim") and element 1 ("<provisioning>")
                // are passed here, and an empty string is used when there are fewer than three
                // parts.
                app.GetAuthenticationPluginInformationEx(splittedScope.Length > 2 ? splittedScope[2] : "", splittedScope[1], auth.VaultGuid, "", MFLoginAccountType.MFLoginAccountTypeMFiles, "", "ncacn_ip_tcp", "localhost", "2266", false);

                // The client name is "M-FILES WWW", or for example "M-FILES WWW (PC1)" when a
                // computer name was supplied.
                string server = auth.ComputerName;
                if (string.IsNullOrEmpty(server))
                {
                    server = "M-FILES WWW";
                }
                else
                {
                    server = "M-FILES WWW (" + server + ")";
                }

                var connectionData =
                    Helper.CreateConnectionData(null,
                                                this.Options.ProtocolSequence,
                                                this.Options.Server,
                                                this.Options.Endpoint,
                                                false,
                                                server,
                                                false,
                                                true,
                                                authority,
                                                CultureInfo.CurrentUICulture.Name);

                // The SCIM token is sent as the single "Token" login value, together with the
                // plugin info that carries the scope and vault GUID.
                app.ConnectWithAuthenticationDataEx6(connectionData,
                                                     pluginInfo,
                                                     values,
                                                     "");
                
                var connection = new PluginConnection(app, this.Options, plugin.PluginInfo, "", values);

                SetConnection(connection);

                // No need to log in to default vault here, 
                // because it will be done on service calling.
                return 0;
            }
            // Covers M-Files, Windows and Automatic logins. While the static token flag is set,
            // settings come from the token's vault. Otherwise they come from Settings, which gives
            // defaults while no vault is logged in.
            if (auth.authenticationType != Authentication.AuthType.SSO &&
                auth.authenticationType != Authentication.AuthType.Plugin)
            {
                // Connect using normal username / password.
                var connection = new BasicConnection(authority, this.Options);
                MFServerConnection userMode;
                Settings settings;
                if(isEmbedAuthentication)
                {
                    settings = EmbedAuthenticationSettings(auth);
                }
                else
                {
                    settings = Settings;
                }
                userMode = connection.Connect(auth, settings.SystemLevel, true);

                SetConnection(connection);

                return userMode;
            }
            if (auth.authenticationType == Authentication.AuthType.Plugin &&
                !string.IsNullOrEmpty(auth.AuthenticationData))
            {
                // Connect using a plugin authentication.
                var connection = LoginByPluginAuthentication(auth);

                SetConnection(connection);

                return 0;
            }

            if (string.IsNullOrEmpty(auth.Plugin))
            {
                // The default SSO login type.
                var connection = new WindowsConnection(authority, this.Options);
                var userMode = connection.Connect(auth);
                
                SetConnection(connection);

                return userMode;
            }

            throw new NotSupportedException();
        }

        /// <summary>
        /// For a plugin known to the collection, the data is passed as a single "Token" value. For
        /// an unknown name it is parsed as "key=value;key=value". For example, "a=1;b;c=2=3" yields
        /// only a=1, because segments without exactly one '=' are skipped. With authOnly the server
        /// connection still runs, which checks the credentials, but no connection is returned.
        /// </summary>
        public PluginConnection LoginByPluginAuthentication(Authentication auth, bool authOnly = false)
        {
            var plugins = PluginCollection.Acquire(this);
            
            PluginInstance plugin;
            var application = new MFilesServerApplication();
            var authResultValues = new StringDictionary();
            var loginParams = new NamedValues();

            if (plugins.ContainsKey(auth.Plugin))
            {
                plugin = plugins[auth.Plugin];
                var token = auth.AuthenticationData;
                authResultValues.Add("Token", token);

                for (var i = 0; i < authResultValues.Keys.Count; i++)
                {
                    var key = authResultValues.Keys[i];
                    loginParams.Value[key] = authResultValues[key];
                }
            }
            else
            {
                var plugInfo = new PluginInfoClass();
                plugInfo.Name = auth.Plugin;
                plugInfo.Configuration = new NamedValuesClass();
                plugInfo.ConfigurationSource = new NamedValuesClass();
                
                plugin = new PluginInstance(plugInfo, null, this.Options.Endpoint);

                string[] keyValues = auth.AuthenticationData.Split(new[] { ';' });
                foreach (string keyValue in keyValues)
                {
                    if (keyValue.Length > 0)
                    {
                        string[] pair = keyValue.Split(new[] { '=' });
                        if (pair.Length == 2)
                        {
                            loginParams.Value[pair[0]] = pair[1];
                        }
                    }
                }
            }

            var server = auth.ComputerName;
            if (string.IsNullOrEmpty(server))
            {
                server = "M-FILES WWW";
            }
            else
            {
                server = "M-FILES WWW (" + server + ")";
            }

            var connectionData = Helper.CreateConnectionData(null,
                                        this.Options.ProtocolSequence,
                                        this.Options.Server,
                                        this.Options.Endpoint,
                                        false,
                                        server,
                                        false,
                                        true,
                                        Helper.GetCurrentAuthority(),
                                        CultureInfo.CurrentUICulture.Name);

            application.ConnectWithAuthenticationDataEx6(connectionData,
                                                         plugin.PluginInfo,
                                                         loginParams,
                                                         "");

            if (authOnly)
                return null;

            var connection = new PluginConnection(application, this.Options, plugin.PluginInfo, "", loginParams);

            return connection;
        }

        /// <summary>
        /// Records the plugin and its token for plugin connections and clears them otherwise.
        /// LogOut(false) then drops the previous connection's vaults and server connection before
        /// the new connection is stored, without resetting the session.
        /// </summary>
        public void SetConnection(IConnection connection)
        {
            // Check whether this connection was originated from plugin authentication and set settings.
            // Original connection can be reconstructed by the session information.
            if (connection != null && connection is PluginConnection)
            {
                var pluginConnection = (PluginConnection)connection;
                this.UsedPlugin = pluginConnection.Plugin;
                this.UsedPluginAuthenticationToken = pluginConnection.GetPluginAuthenticationToken();
            }
            else
            {
                this.UsedPlugin = null;
                this.UsedPluginAuthenticationToken = null;
            }

            LogOut(false);

            Connection = connection;
        }

        protected string ComputerName { get; set; }

        /// <summary>
        /// GetActiveVault prepares the vault on the connection, and Vault then reads it back
        /// through its getter, which honours X-Active-Vault. The first login of a user registers an
        /// application-wide object under the user ID, which VaultUserRegistryLock returns later.
        /// </summary>
        public void LogInToVault(string guid)
        {
            // Don't log in yet -- we might be using complex authentication.			
            this.Connection.GetActiveVault(guid);
            if (Vault != null)
            {
                var temp = new object();
                var currentLoggedInUserId = Vault.CurrentLoggedInUserID;
                if (Application[currentLoggedInUserId.ToString()] == null)
                {
                    Application[currentLoggedInUserId.ToString()] = temp;
                }
            }
        }
        
        public void LogOut(bool resetSession)
        {
  
            var customLogoutNeeded = false;
            // Whether the plugin has its own logout endpoint is decided first, while UsedPlugin
            // and the connection are still in the session.
            if (resetSession && Connection is PluginConnection && UsedPlugin != null)
            {
                PluginInstance instance;
                if (this.Plugins.TryGetValue(UsedPlugin.Name, out instance)
                    && instance != null
                    && !string.IsNullOrEmpty(instance.Plugin.GetLogoutEndpoint(instance.Configuration, instance.Endpoint)))  
                {
                    customLogoutNeeded = true;
                }
            }

            // Logs out every vault the connection has cached, not only the active one, and then
            // empties the connection's vault map.
            if (this.IsLoggedOnToVault && Vault.LoggedIn)
            {
                var activeVaults = Connection.GetAllActiveVaults();
                foreach (var cachedVault in activeVaults)
                {
                    var cachedVaultInstance = cachedVault.Value;
                    if (cachedVaultInstance != null && cachedVaultInstance.LoggedIn)
                    {
                        cachedVaultInstance.LogOutSilent();
                    }
                }

                activeVaults.Clear();
            }

            if (this.IsLoggedOnToApplication)
            {
                MFilesApplication.Disconnect();
            }

            // Session entries whose key parses as a GUID are removed both from the session and
            // from application state.
            for (int i = 0; i < HttpContext.Current.Session.Contents.Count; i++)
            {
                var name = HttpContext.Current.Session.Contents.Keys[i].ToString();
                Guid result;

                if (Guid.TryParse(name, out result))
                {
                    HttpContext.Current.Session.Contents.Remove(name);
                    HttpContext.Application.Remove(name);
                }
            }

            // The writer lock is needed because the connection, the maintainer items and possibly
            // the whole session are cleared. Read-only mode is lifted for the write and restored
            // afterwards.
            var writeLock = AcquireWriterLock();
            try
            {
                // This method must always write to instance to delete the information
                var wasReadonly = ReadOnlySession;
                ReadOnlySession = false;

                Connection = null;
                this.SessionMaintainer.ClearItems();

                if (resetSession)
                {
                    Options.SetSessionValueNull("IsPasswordChangeAllowed");
                    // When the plugin has a logout endpoint, the session and cookie are kept.
                    // Otherwise the session is cleared, the ASP.NET session abandoned and its
                    // cookie overwritten with an empty value.
                    if (!customLogoutNeeded)
                    {
                        Session.Clear();
                        HttpContext.Session.Abandon();
                        HttpContext.Current.Response.Cookies.Add(new HttpCookie("ASP.NET_SessionId", ""));
                    }
                }

                ReadOnlySession = wasReadonly;
            }
            finally
            {
                writeLock();
            }
        }

        /// <summary>
        /// The key is kept in the session. GetFileTransferMACCipher needs it to be set, non-empty,
        /// and a vault to be logged in.
        /// </summary>
        public void SetFileTransferMACKey(byte[] key)
        {
            Session["FileTransferMACKey"] = key;
        }

        public HMAC GetFileTransferMACCipher()
        {
            if (!this.IsLoggedOnToVault)
            {
                throw new SystemException();
            }

            byte[] key = (byte[])Session["FileTransferMACKey"];
            if (key == null || key.Length == 0)
            {
                throw new SystemException("Invalid file transfer key.");
            }

            // A new HMACSHA256 object is created on each call, and the caller owns it.
            return new HMACSHA256(key);
        }

        private static string[] persistedPropertyKeys = new[]
            {
                "timezoneOffset"
            };

        /// <summary>
        /// Called from InitSession while the session is writable. Clearing AuthenticationToken and
        /// Connection forces a fresh login on this session. The ASP.NET timeout is overridden only
        /// by a positive option value.
        /// </summary>
        public void LoadDefaultSessionSettings()
        {
            var application = this.m_Application;
            var session = this.m_Session;

            // Force a login.
            AuthenticationToken = null;

            // Forget the current connection.
            Connection = null;

            // Setup session timeout.
            if (Options.SessionTimeout > 0)
            {
                HttpContext.Current.Session.Timeout = Options.SessionTimeout;
            }

            // Setup application title.
            var applicationTitle = Options.ApplicationTitle;

            // Setup current domain.
            var domain = Options.AutoLoginDomain;

            // Setup current username.
            var username = Options.AutoLoginUsername;

            // Setup current vault.
            var vaultGuid = Options.AutoLoginVault;

            // Setup current endpoint.
            var endpoint = Options.Endpoint;

            // Setup current protocol sequence.
            var protocolSequence = Options.ProtocolSequence;

            // Setup current server.
            var server = Options.Server;

            // Setup current version.
            var version = Options.Version;

            // Setup current windows login.
            var windowsUser = Options.AutoLoginWindowsUser;

            // Setup the allowing the login.
            var windowsLoginAllowed = Options.IsWindowsLoginAllowed;

            // Setup the page controls relation to the vaults.
            Options.AssociateVaultIDsAndGUIDs();

            // Setup initial title text.
            session["szTitle"] = Helper.LoadResourceString(0, 30000, false) + " " + Application["Version"];

            session["bConfirmBeforeOpenFileIfCheckedOutToOtherUser"] = false;
        }

        /// <summary>
        /// Releases the read lock before taking the write lock. Another writer can run in between,
        /// so anything read before this call may have changed. The returned action restores the
        /// read lock.
        /// </summary>
        private Action UpgradeToWriter()
        {
            Session.Lock.ExitReadLock();
            Session.Lock.EnterWriteLock();
            return DowngradeToReader;
        }

        private void DowngradeToReader()
        {
            Session.Lock.ExitWriteLock();
            Session.Lock.EnterReadLock();
        }

        /// <summary>
        /// Returns the matching release action, which callers run once in a finally block. When the
        /// write lock is already held, the action does nothing, so a nested call does not release
        /// the outer hold. When a read lock is held, the lock is upgraded and later downgraded.
        /// </summary>
        public Action AcquireWriterLock()
        {
            if (Session.Lock.IsWriteLockHeld)
                return () => { };

            if (Session.Lock.IsReadLockHeld)
                return UpgradeToWriter();
            
            Session.Lock.EnterWriteLock();
            return () =>
                {
                    Session.Lock.ExitWriteLock();
                };
        }

        public Action AcquireReaderLock()
        {
            Session.Lock.EnterReadLock();
            return () =>
                {
                    Session.Lock.ExitReadLock();
                };
        }

        /// <summary>
        /// If the thread already impersonates someone, the action runs as is. Otherwise the token
        /// of a Windows connection is impersonated around the action and undone in finally. Any
        /// other connection type throws.
        /// </summary>
        public void WithImpersonation(Action action)
        {
            if (WindowsIdentity.GetCurrent().ImpersonationLevel != TokenImpersonationLevel.Anonymous &&
                WindowsIdentity.GetCurrent().ImpersonationLevel != TokenImpersonationLevel.None)
            {
                action();
                return;
            }

            if (Connection is WindowsConnection)
            {
                WindowsImpersonationContext winImpCtx = null;
                try
                {
                    winImpCtx = WindowsIdentity.Impersonate(((WindowsConnection)Connection).Token);
                    action();
                }
                finally
                {
                    winImpCtx.Undo();
                }
            }
            else throw new NotSupportedException("Impersonation isn't supported when without Windows authentication");
        }

        /// <summary>
        /// Maps directly to the shared session's flag, so changing it affects every context using
        /// that session.
        /// </summary>
        public bool ReadOnlySession
        {
            get { return Session.IsReadOnly; }
            set { Session.IsReadOnly = value; }
        }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// Created lazily once per context, and disposed in Dispose.
        /// </summary>
        public Options Options
        {
            get
            {
                // This should be dictionary if threading needs to be supported.
                if (this.m_optionsCache == null)
                {
                    this.m_optionsCache = new Options(this);
                }

                return this.m_optionsCache;
            }
        }

        /// <summary>
        /// Settings are cached per vault GUID through SessionMaintainer. With no logged-in vault,
        /// new default Settings are built on each call. In a read-only session, vault settings are
        /// built on each call and not stored.
        /// </summary>
        public Settings Settings
        {
            get
            {
                object settings = null;

                if (this.Vault != null && this.Vault.LoggedIn)
                    settings = SessionMaintainer[Vault.GetGUID()];

                if (settings == null)
                {
                    if (this.Vault == null || !this.Vault.LoggedIn)
                    {
                        settings = new Settings();
                    }
                    else
                    {
                        settings = new Settings(this, this.Vault.GetGUID(), true);
                        if (!ReadOnlySession)
                            SessionMaintainer[Vault.GetGUID()] = settings;
                    }
                }

                return (Settings) settings;
            }
        }

        /// <summary>
        /// Builds settings for the token's vault GUID instead of the currently resolved vault.
        /// </summary>
        private Settings EmbedAuthenticationSettings(Authentication auth)
        {
            return new Settings(this, auth.VaultGuid, true);
        }

        public SessionMaintainer SessionMaintainer
        {
            // A new SessionMaintainer is built over this context on each access.
            get { return new SessionMaintainer(this); }
        }

        /// <summary>
        /// Evaluates the Vault getter, which can log in to the vault named by X-Active-Vault.
        /// </summary>
        public bool IsLoggedOnToVault
        {
            get { return this.Vault != null; }
        }

        public List<BriviNor.Structs.Vault> OnlineVaultList
        {
            get { return BriviNor.Structs.Vault.parseCollection(this.MFilesApplication.GetOnlineVaults()); }
        }

        public bool IsLoggedOnToApplication
        {
            get { return this.Connection != null && this.Connection.Application != null; }
        }

        /// <summary>
        /// Stored in the session, so every context sharing the session uses one connection. Only
        /// this class assigns it.
        /// </summary>
        public IConnection Connection
        {
            get { return (IConnection)Session["Connection"]; }
            private set
            {
                Session["Connection"] = value;
            }
        }

        /// <summary>
        /// Without a parsable X-Active-Vault parameter, the connection's default vault is returned.
        /// A parsable GUID is braced, for example 01234567-89ab-cdef-0123-456789abcdef becomes
        /// {01234567-89ab-cdef-0123-456789abcdef}, and fetched from the connection. A vault that is
        /// not logged in is logged in and fetched again. Lookup errors are written to
        /// Application["error"] and rethrown.
        /// </summary>
        public MFilesAPI.Vault Vault
        {
            get
            {
                MFilesAPI.Vault vault = null;

                if (Connection != null)
                {
                    // Try to find currently active vault guid -->
                    var activeVaultGuid = Helper.GetRequestParameter(HttpContext, "X-Active-Vault", "active-vault");
                    Guid activeVaultGuidParsed;

                    if (!Guid.TryParse(activeVaultGuid, out activeVaultGuidParsed))
                    {
                        vault = Connection.Vault == null ? null : Connection.Vault;
                    }
                    else
                    {
                        if (!activeVaultGuid.StartsWith("{")) activeVaultGuid = "{" + activeVaultGuid;
                        if (!activeVaultGuid.EndsWith("}")) activeVaultGuid += "}";

                        try
                        {
                            vault = Connection.GetActiveVault(activeVaultGuid);
                        }
                        catch (Exception e)
                        {
                            Application["error"] = e.Message;
                            throw e;
                        }
                        
                        if (vault != null && !vault.LoggedIn)
                        {
                            this.LogInToVault(activeVaultGuid);
                            vault = Connection.GetActiveVault(activeVaultGuid);
                        }
                    }
                    // Try to find currently active vault guid <--
                }

                return vault;
            }
        }

        public MFilesAPI.MFilesServerApplication MFilesApplication
        {
            get
            {
                if (Connection != null)
                {
                    return Connection.Application;
                }

                return null;
            }
        }

        /// <summary>
        /// Null when the value was never set or is not a boolean.
        /// </summary>
        public bool? CanUseMobileSite
        {
            get { return Session["canUseMobileSite"] as bool?; }
            set { Session["canUseMobileSite"] = value; }
        }

        public HttpApplicationState Application
        {
            get
            {
                return this.m_Application;
            }
        }

        public PRIVITORSession Session
        {
            get
            {
                return this.m_Session;
            }
        }

        public HttpContext HttpContext
        {
            get;
            protected set;
        }

        /// <summary>
        /// Written only by SetConnection. It is null for connections that are not plugin
        /// connections.
        /// </summary>
        public PluginInfo UsedPlugin
        {
            get { return (PluginInfo)Session["UsedPlugin"]; }
            private set { Session["UsedPlugin"] = value; }
        }

        public string UsedPluginAuthenticationToken
        {
            get { return (string)Session["UsedPluginAuthenticationToken"]; }
            private set { Session["UsedPluginAuthenticationToken"] = value; }
        }

        public PluginCollection Plugins
        {
            get
            {
                return PluginCollection.Acquire(this);
            }
        }

        /// <summary>
        /// The credentials Acquire stored after a fresh login. LoadDefaultSessionSettings clears
        /// them, while CurrentAuthenticationToken reads the connection's own token instead.
        /// </summary>
        public Authentication AuthenticationToken
        {
            get
            {
                return (Authentication)Session["AuthenticationToken"];
            }
            protected set
            {
                Session["AuthenticationToken"] = value;
            }
        }

        public Authentication CurrentAuthenticationToken
        {
            get
            {
                if (this.Connection == null)
                    return null;

                return this.Connection.AuthenticationToken;
            }
        }

        /// <summary>
        /// True only for the per-ASP.NET-session default session created in the constructor.
        /// </summary>
        public bool IsDefaultContext
        {
            get { return (bool?)Session["IsDefaultContext"] ?? false; }
        }

        public string MFilesVersion
        {
            get { return GetMFilesVersion(this.Application); }
        }

        public static string GetMFilesVersion(HttpApplicationState application)
        {
            return application["Version"] as string;
        }

        /// <summary>
        /// Returns the object LogInToVault registered for the user, looked up here with
        /// Vault.GetUserID(). It is null when nothing was registered under that ID.
        /// </summary>
        public object VaultUserRegistryLock
        {
            get
            {
                var userId = Vault.GetUserID();
                return Application[userId.ToString()];
            }
        }

        /// <summary>
        /// Set only when the session came from the cache or was placed in it. It stays null when
        /// the vault login in Acquire failed.
        /// </summary>
        public string SessionCacheKey { get; set; }

        public bool DebugMode
        {
            get
            {
                // True only for a query string value of "true" in any case. A missing parameter
                // counts as false.
                return (HttpContext.Request.QueryString["debug"] ?? "").Equals("true", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Disposes any previous secure string under the key before replacing it. A null input
        /// stores null, and a non-null input is stored as a read-only SecureString.
        /// </summary>
        private void SetSecureStringToSession(String str, String key)
        {
            // first clear whatever was here before.
            SecureString oldSecStr = this.Session[key] as SecureString;
            if (oldSecStr != null)
            {
                oldSecStr.Dispose();
            }

            SecureString secStr = null;
            if (str != null)
            {
                secStr = new SecureString();
                foreach (char c in str.ToCharArray())
                {
                    secStr.AppendChar(c);
                }
                secStr.MakeReadOnly();
            }

            this.Session[key] = secStr;
        }

        private string GetSecureStringFromSession(String key)
        {
            SecureString secStr = this.Session[key] as SecureString;
            if (secStr == null)
            {
                return null;
            }

            // The BSTR copy is freed in finally, but the returned managed string is an ordinary
            // string.
            IntPtr bstr = Marshal.SecureStringToBSTR(secStr);

            try
            {
                string str = Marshal.PtrToStringBSTR(bstr);
                return str;
            }
            finally
            {
                Marshal.FreeBSTR(bstr);
            }
        }

        /// <summary>
        /// Disposes only the lazily created Options. The session and connection belong to the
        /// shared session and outlive this context.
        /// </summary>
        public void Dispose()
        {
            if (this.m_optionsCache != null)
                this.m_optionsCache.Dispose();
        }
    }
}
