/*
 * Resolves which vault an incoming HTTP request targets and logs into it, either through the logic
 * context's existing server connection or through a temporary auto-login connection. It also
 * builds registry key paths, reads registry values, and assembles ConnectionData objects whose
 * client-certificate flag, device token and capabilities come from request headers or their
 * query-parameter fallbacks. Case-insensitive header lookup goes through GetRequestHeaderValue,
 * which the host, scheme, vault, certificate and capability helpers all use. Per-session
 * anti-forgery and CSRF tokens live in application state under the session ID plus a suffix, and a
 * cookie mirrors them, so clearing must touch both. A lock-guarded logger appends to a file under
 * App_Data when configuration enables it.
 */
using System;
using System.IO;
using System.Net;
using System.Web;
using System.Xml.Linq;
using ParserTree;
using System.Configuration;
using BriviNor;
using MivaLia;
using PRIVITOR;
using BriviNor.Exceptions;
using System.Web.Hosting;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using CyviRel.Web.Resources;
using System.Linq;
using System.Text;
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;
using PRIVITOR.HttpHandlers;
using System.Threading;
using I18n = BriviNor.I18n;

namespace PRIVITOR.Utils
{
    /// <summary>
    /// Has only static members, so every field below is shared by all requests and threads in the
    /// application domain. Writes such as the encode flag, the captured Server object or the log
    /// state are seen by every later caller.
    /// </summary>
    public class Helper
    {
		/// <summary>
		/// HtmlEncode and UrlEncode overwrite this on every call from the EncodeAllCharacters app
		/// setting. It therefore holds the result of the last parse, and a missing or unparsable
		/// setting makes TryParse store false.
		/// </summary>
		public static bool IsAllCharactersEncodeEnabled = false;
        /// <summary>
        /// Created once when the type initializes and shared by LoadResourceString and
        /// GetLocaleSpecificDateFormat across all requests.
        /// </summary>
        private static MFilesAPI.MFResourceManager m_oMFResourceManager = new MFilesAPI.MFResourceManager();

        public static HttpBrowserCapabilities browser;
        public static string mfilesversion;
        public static HttpRequest userAgent;

        // GARTANO session tokens
        public static readonly string HttpHeaderExistingVaultSessionId = "X-Existing-Vault-SessionID";
        /// <summary>
        /// SetAdditionalInfo checks this header name, with the vault query parameter as its
        /// fallback, before it attaches a device token and client type to the connection.
        /// </summary>
        public static readonly string HttpHeaderVaultGuid = "X-Vault";
        public static readonly string HttpHeaderActiveVaultGuid = "X-Active-Vault";
        /// <summary>
        /// These suffixes are appended to the ASP.NET session ID to form per-session
        /// application-state keys. For session ID "abc", the anti-forgery key name is stored under
        /// "abcAFT_KEY" and its value under "abcAFT_Value".
        /// </summary>
        public const string AntiForgeToken_KEY = "AFT_KEY";
        public const string AntiForgeToken_Value = "AFT_Value";
        public const string CSRF_Token = "CSRF_TOKEN";
        /// <summary>
        /// The leading hyphen makes the full key read "abc-Validate_CSRF_Token" for session "abc".
        /// In this file the entry is only removed, in ClearCSRFToken_AntiForgeToken.
        /// </summary>
        public const string Validate_CSRF_Token = "-Validate_CSRF_Token";

        /// <summary>
        /// Query-string names that GetRedirectableParamsForURL carries into a redirect URL, in this
        /// order. The output uses the casing written here, whatever casing the incoming request
        /// used.
        /// </summary>
        public static string[] REDIRECTABLE_PARAMETERS = new string[]
            {
                "vault",
                "vaultid",
                "fileid",
                "filever",
                "objtype",
                "docid",
                "docver",
                "V",
                "LayOut",
                "Topmenu",
                "Breadcrumb",
                "UseUtc",
                "Applet",
                "Metadatacard",
                "Taskpane",
                "Searchpane",
                "ShowOpenDialog"
            };

        /// <summary>
        /// Builds a one-entry PropertyValues collection that assigns itemID to the given property,
        /// then asks the vault for the automatic permissions that this assignment would produce.
        /// Only single-select and multi-select lookup properties are supported, and any other data
        /// type returns null before the vault is called. The external repository name and object ID
        /// are copied along with the internal ID, so a lookup to an externally stored item carries
        /// all three parts.
        /// </summary>
        public static MFilesAPI.AccessControlList GenerateAutomaticPermissons(MFilesAPI.Vault currentVault, MFilesAPI.PropertyDef propertyDef, MFilesAPI.ObjID itemID)
        {
            MFilesAPI.PropertyValues propertyValues;
            // Make a property.
            BriviNor.Structs.PropertyValue memberProperty = new BriviNor.Structs.PropertyValue();
            memberProperty.PropertyDef = propertyDef.ID;
            // Make a typed value
            BriviNor.Structs.TypedValue memberType = new BriviNor.Structs.TypedValue();
            memberType.DataType = propertyDef.DataType;
            // HasValue is set here, before the branch, so both lookup shapes below produce a value
            // that counts as set.
            memberType.HasValue = true;
            // Set a typed value depending on the type.
            if (memberType.DataType == MFilesAPI.MFDataType.MFDatatypeLookup)
            {
                BriviNor.Structs.Lookup oneLookup = new BriviNor.Structs.Lookup();
                oneLookup.Item = itemID.ID;
                oneLookup.ExternalRepositoryName = itemID.ExternalRepositoryName;
                oneLookup.ExternalRepositoryObjectID = itemID.ExternalRepositoryObjectID;
                memberType.Lookup = oneLookup;
            }
            else if (memberType.DataType == MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup)
            {
                // The multi-select type carries the Lookups array instead of the single Lookup, so
                // the same single reference is wrapped in a one-element array.
                BriviNor.Structs.Lookup[] lookups = new BriviNor.Structs.Lookup[1];
                BriviNor.Structs.Lookup oneLookup = new BriviNor.Structs.Lookup();
                oneLookup.Item = itemID.ID;
                oneLookup.ExternalRepositoryName = itemID.ExternalRepositoryName;
                oneLookup.ExternalRepositoryObjectID = itemID.ExternalRepositoryObjectID;
                lookups[0] = oneLookup;
                memberType.Lookups = lookups;
            }
            else
            {
                // invalid type so let's leave...
                return null;
            }
            memberProperty.TypedValue = memberType;
            // Assign this property into the real structure.
            propertyValues = new MFilesAPI.PropertyValues();
            // The collection is new and empty, so adding at index 0 yields exactly one entry: the
            // property built above.
            propertyValues.Add(0, memberProperty.toMFType());
            // And return whatever MF calculates.
            return currentVault.ObjectPropertyOperations.GenerateAutomaticPermissionsFromPropertyValues(propertyValues);
        }

        /// <summary>
        /// Loads a localized string by language and ID from the shared resource manager. When the
        /// debugStringReplacement app setting is non-empty, visible text is swapped for that
        /// setting while brace placeholders stay in place. With bEscape, real line breaks become
        /// the two-character sequences backslash-n and backslash-r, so the result fits on one line.
        /// </summary>
        public static string LoadResourceString(int iLanguage, int iStringId, bool bEscape)
        {
            string szResource = m_oMFResourceManager.LoadResourceString(iLanguage, iStringId);
            string customDebugString = ConfigurationManager.AppSettings["debugStringReplacement"];
            if (string.IsNullOrEmpty(customDebugString) == false)
            {
                // The pattern matches each run of characters other than an opening brace or a line
                // break, provided the run starts at the beginning of the string, after a line
                // break or after a closing brace. With replacement X, "Open {0} now" becomes
                // "X{0}X": "Open " and " now" are replaced, and "0}" is skipped because it follows
                // an opening brace.
                szResource = Regex.Replace(szResource, @"(^|(?<=[\r\n}]))[^{\n\r]+", customDebugString);
            }

            if (bEscape == true)
            {
                // The two replacements are independent, so their order does not change the result:
                // a "\r\n" pair becomes four characters, backslash r backslash n.
                szResource = szResource.Replace("\n", "\\n");
                szResource = szResource.Replace("\r", "\\r");
            }
            return szResource;
        }

        /// <summary>
        /// Compares two GUIDs regardless of their formatting. This allows us to compare GUIDs with different types of formatting.   
        /// </summary>
        /// <param name="guidLeft">GUID to compare.</param>
        /// <param name="guidRight">GUID to compare with.</param>
        /// <returns><b>true</b> if GUIDs are equal, otherwise <b>false</b>.</returns>
        public static bool CompareGUIDs(string guidLeft, string guidRight)
        {
            // compare ignorable case
            return 0 == 
                String.Compare(
                    guidLeft.Replace("{","").Replace("}",""), 
                    guidRight.Replace("{","").Replace("}",""), true);
        }

        public static string GetLocaleSpecificDateFormat()
        {
            return m_oMFResourceManager.GetLocaleSpecificDateFormat();
        }

        /// <summary>
        /// Builds a per-site registry path: the version segment, then the site identification
        /// derived from the request's IIS instance and application path. For instance 1 and
        /// application path "/web", the path ends with Sites\1:web.
        /// </summary>
        public static string GetSiteSpecificKey(string mfilesVersion, HttpRequest oRequest)
        {
            return @"SOFTWARE\Motive\M-Files\" + mfilesVersion + @"\Server\GARTANO\Sites\" + GetSiteIdentification(oRequest);       
        }

        /// <summary>
        /// Server-wide path shared across sites, built from the version string alone.
        /// </summary>
        static public string GetServerCommonKey(string mfilesVersion)
        {
            return @"SOFTWARE\Motive\M-Files\" + mfilesVersion + @"\Server\Common";
        }


        /// <summary>
        /// Same path as the request-based overload, but it reads the site from the running
        /// application domain, so it also works when no request is available.
        /// </summary>
        static public string GetSiteSpecificKey(string mfilesVersion)
        {
            return @"SOFTWARE\Motive\M-Files\" + mfilesVersion + @"\Server\GARTANO\Sites\" + GetSiteIdentification();   
        }

        /// <summary>
        /// Root of the per-site and per-vault paths built by the neighbouring methods.
        /// </summary>
        static public string GetGlobalKey(string mfilesVersion)
        {
            return @"SOFTWARE\Motive\M-Files\" + mfilesVersion + @"\Server\GARTANO";
        }

        /// <summary>
        /// The vault name is inserted as it stands. A name containing a backslash would add extra
        /// path levels.
        /// </summary>
        static public string GetRelationshipRuleKey(string mfilesVersion, string vaultName)
        {
            return @"SOFTWARE\Motive\M-Files\" + mfilesVersion + @"\Server\GARTANO\" + vaultName + @"\RelatedObjectsRules";
        }

        /// <summary>
        /// Unlike the other builders, this path ends with a backslash. GetApplicationRegistryValues
        /// opens it and enumerates its subkeys.
        /// </summary>
        static public string GetApplicationKey(string mfilesVersion, string guid)
        {
            // DEPRECATED! use GetApplicationRegistryValues() instead 
            return @"SOFTWARE\Motive\M-Files\" + mfilesVersion + @"\Server\GARTANO\Data\" + guid + @"\Applications\";
        }

        /// <summary>
        /// Opens the per-vault application key under HKLM for reading. For each subkey whose
        /// Enabled value parses to 1, the ApplicationPath value goes into the returned list; any
        /// other Enabled number leaves the subkey out. A missing key yields an empty list rather
        /// than null. Subkeys are opened one at a time, and the previous handle is closed before
        /// the next is opened. A non-numeric Enabled value makes int.Parse throw FormatException.
        /// </summary>
        public static List<string> GetApplicationRegistryValues(LogicContext logicContext)
        {
            RegKey key = null;
            RegKey appKey = null;
            string appPath = "";
            int enabled = 0;

            // The GUID comes from the vault the logic context is logged into, so lc.Vault must be
            // set before this call.
            string strKey = GetApplicationKey(logicContext.MFilesVersion, logicContext.Vault.GetGUID());
            RegKey regKey = RegistryHelper.OpenKey(
                RegistryHelper.HKEY_LOCAL_MACHINE,
                RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative,
                strKey, RegistryHelper.RegSAM.Read);

            List<string> appPaths = new List<string>();

            // OpenKey returns null when the key cannot be opened, and that case skips straight to
            // returning the empty list.
            if (regKey != null)
            {
                foreach (string app in regKey.GetSubKeyNames())
                {
                    // Only one subkey handle is kept open at a time. The handle from the previous
                    // iteration is released before the next subkey is opened.
                    if (key != null)
                        key.Close();
                    key = null;

                    key = regKey.OpenSubKey(app, RegistryHelper.RegSAM.Read);
                    appKey = key;
                    object pathAsObj = appKey.GetValue("ApplicationPath");
                    object enabledAsObj = appKey.GetValue("Enabled");
                    //safe way to handle null values
                    if (pathAsObj != null)
                        appPath = pathAsObj.ToString();
                    if (enabledAsObj != null)
                        enabled = int.Parse(enabledAsObj.ToString());

                    // appPath and enabled live outside the loop and can keep the previous subkey's
                    // values. This check also requires both raw values of the current subkey to be
                    // non-null, so a leftover value from an earlier subkey is never added.
                    if (pathAsObj != null && enabled == 1 && enabledAsObj != null)   //registry entry was item not null and enabled
                        appPaths.Add(appPath);
                }

                // Both the parent key and the last subkey opened in the loop are closed here. The
                // loop only closes the earlier subkeys.
                regKey.Close();
                if (key != null)
                    key.Close();
            }

            return appPaths;
        }

        /// <summary>
        /// INSTANCE_ID is the IIS site number from the server variables, and ApplicationPath is the
        /// virtual directory, for example "/web". Together they give "1:web".
        /// </summary>
        static public string GetSiteIdentification(System.Web.HttpRequest oRequest)
        {
            string szInstance = oRequest.ServerVariables["INSTANCE_ID"];
            string szVirtualDir = oRequest.ApplicationPath;
            return GetSiteIdentification(szInstance, szVirtualDir);
        }

        /// <summary>
        /// Prefers the original-host header, matched case-insensitively, over the host in the
        /// request URL. A header present with an empty value counts as absent.
        /// </summary>
        public static string GetCurrentHost(HttpContext context)
        {
            string res = string.Empty;
            var orgHost = GetRequestHeaderValue(context.Request.Headers, "M-Files-original-host");
            if (!String.IsNullOrEmpty(orgHost))
            {
                res = orgHost;
            }
            else
            {
                res = context.Request.Url.Host;
            }
            return res;
        }

        /// <summary>
        /// Checks three sources in order: an explicit original-proto header wins; if only the
        /// original-host header is present, the scheme is assumed to be https; otherwise the
        /// request URL's own scheme is returned.
        /// </summary>
        public static string GetCurrentScheme(HttpRequest request)
        {
            var orgProto = GetRequestHeaderValue(request.Headers, "M-Files-original-proto");
            if (!String.IsNullOrEmpty(orgProto))
            {
                return orgProto;
            }
            if (!String.IsNullOrEmpty(GetRequestHeaderValue(request.Headers, "M-Files-original-host")))
            {
                return "https";
            }
            return request.Url.Scheme;
        }

        public static string GetCurrentAuthority()
        {
            return GetCurrentAuthority(HttpContext.Current.Request);
        }

        public static string GetCurrentAuthority(HttpRequest request)
        {
            // Authority keeps any non-default port. For a request URL on host "internal" at port
            // 8080 with original host "front", UriBuilder swaps only the host, giving
            // "front:8080".
            string authority = request.Url.Authority;
            var orgHost = GetRequestHeaderValue(request.Headers, "M-Files-original-host");
            if (!String.IsNullOrEmpty(orgHost))
            {
                authority = new UriBuilder(request.Url) { Host = orgHost }.Uri.Authority;
            }
            return authority;
        }

        // This URL can be used to redirect the browser back to the same page. 
        public static string GetCurrentUrl()
        {
            // Builds scheme and authority, with the original-host header replacing only the host,
            // followed by the application path.
            string retVal = string.Empty;
            var orgHost = GetRequestHeaderValue(HttpContext.Current.Request.Headers, "M-Files-original-host");
            if (!String.IsNullOrEmpty(orgHost))
            {
                retVal = new UriBuilder(HttpContext.Current.Request.Url) { Host = orgHost }.Uri.GetLeftPart(UriPartial.Authority);
            }
            else
            {
                retVal = HttpContext.Current.Request.Url.GetLeftPart(UriPartial.Authority);
            }
            return retVal + (HttpContext.Current.Request.ApplicationPath == "/" ?
                   HttpContext.Current.Request.ApplicationPath : HttpContext.Current.Request.ApplicationPath + "/");
        }

        static public string GetSiteIdentification()
        {
            // Used as the site number when AppDomainAppId does not have the expected leading
            // parts.
            string szInstance = "1";

            // AppDomainAppId is of form /LM/W3SVC/XXX where XXX is instance id
            string[] AppDomainAppIdParts = HttpRuntime.AppDomainAppId.Split('/');
            // For "/LM/W3SVC/2/ROOT/web", splitting on '/' gives "", "LM", "W3SVC", "2", and so
            // on, so the site number is "2". Paired with a virtual path "/web", the identification
            // becomes "2:web".
            if (AppDomainAppIdParts.Length >= 4 && AppDomainAppIdParts[0] == "" && AppDomainAppIdParts[1] == "LM" && AppDomainAppIdParts[2] == "W3SVC")    // Sanity check
                szInstance = AppDomainAppIdParts[3];

            string szVirtualDir = HttpRuntime.AppDomainAppVirtualPath;
            return GetSiteIdentification(szInstance, szVirtualDir);
        }
        /// <summary>
        /// Removes at most one leading slash from the virtual directory and appends the rest after
        /// a colon. A root path "/" becomes empty and only the site number is returned: ("1","/")
        /// gives "1", and ("1","/a/b") gives "1:a/b". A null virtualDir throws on Length.
        /// </summary>
        static public string GetSiteIdentification(string site, string virtualDir)
        {
            string szSiteResult = null;
            szSiteResult = site;

            string szVirtualDir = virtualDir;
            if (szVirtualDir.Length > 0 && szVirtualDir[0] == '/')
                szVirtualDir = szVirtualDir.Substring(1, szVirtualDir.Length - 1);

            if (!string.IsNullOrEmpty(szVirtualDir))
                szSiteResult = szSiteResult + ":" + szVirtualDir;

            return szSiteResult;
        }
    

        /// <summary>
        /// First replaces each of : \ / * ? &lt; &gt; | with an underscore. If the browser is
        /// reported as IE, or the context enables UTF-8 file names in Content-Disposition, the name
        /// is then percent-escaped with Uri.EscapeDataString. For example, "a:b?.txt" becomes
        /// "a_b_.txt", and a non-ASCII letter becomes its UTF-8 percent sequence. The browser check
        /// reads HttpContext.Current, so a live request is required.
        /// </summary>
        public static string EscapeDocumentFileName(string szFileName, LogicContext logicContext = null)
        {
            szFileName = szFileName.Replace(":", "_");
            szFileName = szFileName.Replace("\\", "_");
            szFileName = szFileName.Replace("/", "_");
            szFileName = szFileName.Replace("*", "_");
            szFileName = szFileName.Replace("?", "_");
            szFileName = szFileName.Replace("<", "_");
            szFileName = szFileName.Replace(">", "_");
            szFileName = szFileName.Replace("|", "_");
            bool utf8FilenamesInContentDispositionEnabled = false;
            // When no logic context is passed, only the browser name can trigger escaping.
            if (logicContext != null)
            {
                utf8FilenamesInContentDispositionEnabled = logicContext.Options.Utf8FilenamesInContentDispositionEnabled;
            }
            string browserString = HttpContext.Current.Request.Browser.Browser;
            if (browserString == "IE" || browserString == "InternetExplorer" || utf8FilenamesInContentDispositionEnabled)
            {
                szFileName = Uri.EscapeDataString(szFileName);
                szFileName = szFileName.Replace("+", " ");
            }

            return szFileName;
        }

        /// <summary>
        /// Returns the target vault GUID from the first source that yields one, in this order: the
        /// vault parameter as given, the vaultid parameter mapped through the options, a GUID at
        /// the start of a v parameter, and finally the configured DNS-to-vault map. It returns null
        /// when no source applies. The DNS step can return an empty string when a map is configured
        /// but no entry matches.
        /// </summary>
        public static string GetVaultGUID(LogicContext lc, HttpRequest Request)
        {
                // HttpRequest's indexer searches the query string, form, cookies and server
                // variables, so a vault field in a posted form is found here too.
                string vaultGuid = Request["vault"];
                if (!string.IsNullOrEmpty(vaultGuid) == true)            // vault guid as a parameter
                    return vaultGuid;

                int iValue = -1;
                // A vaultid of -1 and a non-numeric vaultid are both treated as absent, and
                // resolution falls through to the next source.
                if (int.TryParse(Request["vaultid"], out iValue) == true && iValue != -1)
                    return lc.Options.GetVaultWithID(iValue);     // vault id as a parameter

                string[] szParameters = Request.Params.GetValues("v");  // vault guid as part of the major / minor route request
                if (szParameters != null)
                {
                    foreach (string szParameter in szParameters)
                    {
                        if (szParameter.Length > 0)
                        {
                            char[] chars = { '/' };
                            // Only the text before the first '/' is tested. "v=<guid>/views"
                            // yields "<guid>", and any braces are kept in the returned value; they
                            // are stripped only for the parse test.
                            string szGuid = szParameter.Split(chars)[0];
                            Guid guid;
                            if (Guid.TryParse(szGuid.Replace("{", "").Replace("}", ""), out guid) == true)
                                return szGuid;
                        }
                    }
                }
                // The host-based lookup runs only when the DNS map is non-empty, and its result is
                // returned even when it is an empty string.
                if (lc.Settings.SystemLevel.VaultDNSConfig.Length > 0)
                {
                    vaultGuid = GetVaultByURI(lc, Request);                    // try to find the vaultGuid from request host
                    return vaultGuid;
                }

                return null;                                            // no suitable guid found
        }

		/// <summary>
		/// Get the vault from the request.
		/// </summary>
		/// <param name="lc">Logic context (must not be null).</param>
		/// <param name="Request">HTTP request (may be null)</param>
		/// <param name="Response">HTTP response (may be null)</param>
		/// <param name="allowRedirect">Allow redirect to full client (if supported)</param>
		/// <returns></returns>
		public static MFilesAPI.Vault GetVault(LogicContext lc, HttpRequest Request, HttpResponse Response, bool allowRedirect)
        {
            // When the request names no vault, the vault that is already logged in is used, then
            // the configured auto-login vault.
            string activeSessionID = GetVaultGUID(lc, Request);
            // #19928 Handle case where Active session is missing from request, but logged in to Vault or Application (in that order).
            if (string.IsNullOrEmpty(activeSessionID))
            {
                if (lc.IsLoggedOnToVault)
                {
                    activeSessionID = lc.Vault.GetGUID();
                }
                else
                {
                    activeSessionID = lc.Options.AutoLoginVault;
                }
            }

            // With no vault to target and redirects allowed, the user is logged out and redirected
            // to login.aspx with the carried parameters. Redirect does not stop the thread, so
            // execution continues below and returns lc.Vault.
            if (string.IsNullOrEmpty(activeSessionID) && allowRedirect == true)
            {
                // Get the request parameters so that we can decide what to do after the redirection.
                string parameters = GetRedirectableParamsForURL(Request, false);

                // log out.
                lc.LogOut(true);

                // redirect without session ID (if available).
                Redirect(Response, "~/login.aspx", parameters, true);
            }

            if (string.IsNullOrEmpty(activeSessionID))
            {
                // no active session and redirecting not allowed -> return the default vault.
                return lc.Vault;
            }
            else if (lc.IsLoggedOnToVault == true && CompareGUIDs(lc.Vault.GetGUID(), activeSessionID))
            {
                // we are already logged on to the correct vault
                // SSON case
                return lc.Vault;
            }

            MFilesAPI.VaultOnServer vaultOnServer = null;

            MFilesAPI.MFilesServerApplication mfApp = null;

            // First looks for the GUID among the vaults visible to the logic context's existing
            // server connection.
            if (lc.IsLoggedOnToApplication)
            {
                // get identified vault from server
                foreach (MFilesAPI.VaultOnServer vault in lc.MFilesApplication.GetVaults())
                {
                    if (CompareGUIDs(activeSessionID, vault.GUID))
                    {
                        // match found, get reference to session id
                        vaultOnServer = vault;
                        break;
                    }
                }
            }

            // Falls back to a temporary connection with the configured auto-login account, but
            // only when no vault was found yet, auto-login is enabled and a username is set.
            if (vaultOnServer == null && lc.Options.IsAutoLoginEnabled == true && string.IsNullOrEmpty(lc.Options.AutoLoginUsername) == false)
            {
                // Connect to server using Autologin settings (if specified).
                string hostname = string.Empty;
                // Without a request, the hostname stays empty and is passed as the logical target
                // server.
                if (Request != null)
                    hostname = GetCurrentAuthority(Request);

                MFilesAPI.ConnectionData connectionData = CreateConnectionData(null, lc.Options.ProtocolSequence, lc.Options.Server, lc.Options.Endpoint, false, "M-FILES WWW", true, true, hostname, System.Globalization.CultureInfo.CurrentUICulture.Name);

                string decryptedPassword;

                // An encrypted password, when one is stored, is decrypted and used; otherwise the
                // plain Password setting is used.
                if (lc.Settings != null && lc.Settings.SystemLevel.EncryptedPassword.Length > 0)
                    decryptedPassword = Security.Decrypt(lc.Settings.SystemLevel.EncryptedPassword);
                else
                    decryptedPassword = lc.Settings.SystemLevel.Password;

                mfApp = new MFilesAPI.MFilesServerApplication();
                // The configured Windows-user flag decides whether the credentials are sent as a
                // specific Windows user or a specific vault-server user.
                mfApp.ConnectEx7(connectionData,
                        lc.Options.AutoLoginWindowsUser == true ? MFilesAPI.MFAuthType.MFAuthTypeSpecificWindowsUser : MFilesAPI.MFAuthType.MFAuthTypeSpecificMFilesUser,
                        lc.Options.AutoLoginUsername,
                    decryptedPassword,
                        lc.Options.AutoLoginDomain,
                        null);

                // get identified vault from server
                foreach (MFilesAPI.VaultOnServer vault in mfApp.GetVaults())
                {
                    if (CompareGUIDs(activeSessionID, vault.GUID))
                    {
                        // match found, get reference to session id
                        vaultOnServer = vault;
                        break;
                    }
                }
            }

            // Logging in through the VaultOnServer gives the vault object. The temporary
            // auto-login connection, if one was made, is disconnected afterwards, while the logic
            // context's own connection is left as it was.
            if (vaultOnServer != null)
            {
                // we have a session id - use that to log in to the vault!
                MFilesAPI.Vault retVault = vaultOnServer.LogIn();
                if (null != mfApp)
                {
                    mfApp.Disconnect();
                    mfApp = null;
                }
                // Returned whichever connection found the vault. When neither did, the else branch
                // throws UnauthorizedAccessException.
                return retVault;
            }
            else
            {
                // active session wasn't found in logged on hosts.
                throw new UnauthorizedAccessException();
            }
        }

        /// <summary>
        /// Adds a trailing '/' only when one is missing, so "a/" and "a" both give "a/". A null
        /// path throws.
        /// </summary>
        public static string PathAppendSlash(string path)
        {
            if (path.EndsWith("/") == false)
                path = path + "/";

            return path;
        }
    

        /// <summary>
        /// Returns an MFilesAPI.ObjID object that has been created according to the 
        /// values in the request. This is used to create the objid objects for 
        /// different operations.
        /// </summary>
        /// <param name="Request"></param>
        /// <returns></returns>
        public static MFilesAPI.ObjID ParseObjIDFromRequest(HttpRequest Request)
        {
            // A missing or non-numeric objtype becomes 0, and docid is treated the same way.
            int iObjType = 0;
            if (!string.IsNullOrEmpty(Request["objtype"]))
            {
                if (Int32.TryParse(Request["objtype"], out iObjType) == false)
                    iObjType = 0;
            }

            int iDocId = 0;
            if (!string.IsNullOrEmpty(Request["docid"]))
            {
                if (Int32.TryParse(Request["docid"], out iDocId) == false)
                    iDocId = 0;
            }

            MFilesAPI.ObjID oObjID = null;

            // Without a usable docid, null is returned, so callers must handle null. For
            // "objtype=x&docid=12", the result has type 0 and ID 12.
            if (iDocId != 0)
            {
                oObjID = new MFilesAPI.ObjID();
                oObjID.SetIDs(iObjType, iDocId);
            }
            return oObjID;
        }
        /// <summary>
        /// gets the vault parameter from request parameters
        /// </summary>
        /// <param name="Request"></param>
        /// <returns>Vault guid</returns>
        public static string ParseVaultGUIDFromRequest(HttpRequest Request, LogicContext lc)
        {
            // Unlike GetVaultGUID, this checks only vault and vaultid and returns an empty string
            // rather than null. A non-numeric vaultid also yields an empty string, while "-1"
            // parses and is passed on to GetVaultWithID.
            string vaultGuid = "";
            if (!string.IsNullOrEmpty(Request["vault"]))
            {
                vaultGuid = Request["vault"];
            }
            else if (!string.IsNullOrEmpty(Request["vaultid"]))
            {
                int iValue = -1;
                if (int.TryParse(Request["vaultid"], out iValue))
                    vaultGuid = lc.Options.GetVaultWithID(iValue);
            }

            return vaultGuid;
        }

        /// <summary>
        /// Parse the URI request that was passed to our application for the parameters
        /// that should survive page redirects.
        /// </summary>
        /// <param name="Request">The URI request that was passed to our application.</param>
        /// <param name="excludeList">Words to exclude from the redirectable list.</param>
        /// <param name="uriEncode">Set to true to encode the URI string.</param>
        /// <returns>A redirectable request.</returns>
        public static string GetRedirectableParamsForURL(HttpRequest Request, IList<string> excludeList, bool uriEncode)
        {
            // Builds "name=value" pairs joined by '&', with no leading '?' or '&'. Only the query
            // string is read, not form fields.
            string parameters = "";

            string szParameters = "";
            string szWord       = "";
            string szEntry      = "";

            foreach (string szWorkWord in REDIRECTABLE_PARAMETERS)
            {
                if (excludeList.Contains(szWorkWord) == false)
                {
                    szEntry      = szWorkWord;
                    string[] aEntries = Request.QueryString.GetValues(szEntry);

                    szWord = string.Empty;
                    // Only the first value of a repeated key is used. A key that is absent or has
                    // an empty value is skipped.
                    if (aEntries != null && aEntries.Length > 0 && string.IsNullOrEmpty(aEntries[0]) == false)
                        szWord = aEntries[0];

                    if (string.IsNullOrEmpty(szWord) == false)
                    {
                        if (string.IsNullOrEmpty(szParameters) == false)
                        {
                            // After the first pair, szParameters is reset to just "&" and the next
                            // pair is appended to it. For query "vault=X&docid=5&foo=1", the
                            // result is "vault=X&docid=5"; foo is not in the list and is dropped.
                            szParameters = "&";
                        }
                        if (uriEncode)
                        {
                            // Only values are encoded, never names, and the encoding follows the
                            // EncodeAllCharacters setting through UrlEncode.
                            szWord = UrlEncode(szWord);
                        }
                        szParameters = szParameters + szEntry + "=" + szWord; // szParameters already has a & in it

                        parameters += szParameters;
                    }
                }
            }

            return parameters;
        }

        public static string GetRedirectableParamsForURL(HttpRequest Request, bool uriEncode)
        {
            // An empty exclude list means every redirectable parameter present in the query is
            // carried over.
            IList<string> excludeList = new List<string>();
            return GetRedirectableParamsForURL(Request, excludeList, uriEncode);
        }

        /// <summary>
        /// Reads InstallDir from the given version's key under HKLM. An empty version throws
        /// ArgumentNullException. A key that cannot be opened, or an empty InstallDir value, throws
        /// a plain Exception.
        /// </summary>
        public static string GetInstallDir(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException("M-Files version was not specified.");
            }

            string key = @"SOFTWARE\Motive\M-Files\" + version;
            string installdir = "";

            using (RegKey regkey = RegistryHelper.OpenKey(
                RegistryHelper.HKEY_LOCAL_MACHINE,
                RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative,
                key, RegistryHelper.RegSAM.Read))
            {
                if (regkey != null)
                {
                    // The "" default keeps ToString from failing when the value is absent, and the
                    // check below turns that empty result into an error.
                    installdir = regkey.GetValue("InstallDir", "").ToString();
                }
                else
                {
                    throw new Exception("Unable to read the registry key: '" + key + "'");
                }
                if (string.IsNullOrEmpty(installdir))
                {
                    throw new Exception("M-Files installation directory was not found.");
                }
                if (regkey != null)
                    regkey.Close();
            }
            return installdir;
        }


        /// <summary>
        /// Ensures a trailing backslash, so "C:\temp" becomes "C:\temp\". Null or empty input
        /// asserts in debug builds and throws SystemException in every build.
        /// </summary>
        static public string PathAppendBacklash(string szSource)
        {
            // safety
            if (szSource == null)
            {
                System.Diagnostics.Debug.Assert(false, "No backlash to ensure (NULL)");
                throw new SystemException();
            }
            if (string.IsNullOrEmpty(szSource))
            {
                System.Diagnostics.Debug.Assert(false, "No backlash to ensure");
                throw new SystemException();
            }

            if (szSource.EndsWith(@"\") == false)
                szSource = szSource + @"\";

            return szSource;
        }
        /// <summary>
        /// Redirects to site with optional parameters. When forceRecompile is set, the current
        /// DateTime.Now.Ticks is added as a redirect parameter, so consecutive redirect URLs
        /// differ: "vault=X" becomes "vault=X&amp;redirect=&lt;ticks&gt;", and empty parameters
        /// become "redirect=&lt;ticks&gt;".
        /// </summary>
        static public void Redirect(HttpResponse Response, string site, string redirectParams, bool forceRecompile)
        {
            if (forceRecompile && string.IsNullOrEmpty(redirectParams))
                redirectParams = "redirect=" + DateTime.Now.Ticks;
            else if (forceRecompile && !string.IsNullOrEmpty(redirectParams))
                redirectParams = redirectParams + "&redirect=" + DateTime.Now.Ticks;

            string strRealLocation = site;
            if (!string.IsNullOrEmpty(redirectParams))
                strRealLocation = strRealLocation + "?" + redirectParams;

            // Passing false means no ThreadAbortException is raised. CompleteRequest then skips
            // the rest of the pipeline, but code after this call in the caller still runs.
            Response.Redirect(strRealLocation, false);
            // End this response, but leave the app running.
            // This optimizes performance because it avoids re-creating all the
            // app classes (resource manager etc...) on the next invocation. 
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
        /// <summary>
        /// Creates the directory &lt;temp&gt;\&lt;vault GUID&gt;\&lt;user ID&gt; and returns its
        /// full path. The temp root is the configured TempPath, or a dot-prefixed folder inside the
        /// system temp path when that setting is empty. A null context, null settings or a null
        /// vault throws ArgumentException.
        /// </summary>
        public static string BuildTemporaryPath(LogicContext logicContext)
        {
            if (logicContext == null || logicContext.Settings == null || logicContext.Vault == null)
            {
                throw new System.ArgumentException("Method: BuildTemporaryPath - Invalid Logic Context");
            }
            string tempPath = logicContext.Settings.SystemLevel.TempPath;
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = Path.GetTempPath() + ".MFilesTemp";
            }
            // Trailing separators are trimmed before one backslash is added, so "D:\t\" and "D:\t"
            // both lead to "D:\t\<guid>\5" for user 5.
            tempPath = tempPath.TrimEnd(new char[] { '\\', '/' });
            // CreateDirectory creates any missing parent folders and does nothing when the folder
            // already exists, so repeated calls are harmless.
            string strDir = Directory.CreateDirectory(tempPath + @"\" + logicContext.Vault.GetGUID() + @"\" + logicContext.Vault.CurrentLoggedInUserID.ToString()).FullName;
            return strDir;
        }

        /// <summary>
        /// Maps a property data type to a one-letter code. Several letters differ from the type's
        /// initial: Time is C, Integer64 is O, Floating is R, FILETIME is E and Timestamp is P. Any
        /// type not listed yields an empty string.
        /// </summary>
        public static string getViewPrefix(MFilesAPI.MFDataType dataType)
        {
            string prefixString = string.Empty;
            switch (dataType)
            {
                case MFilesAPI.MFDataType.MFDatatypeText:
                    {
                        prefixString = "T";
                        break;
                    }

                case MFilesAPI.MFDataType.MFDatatypeBoolean:
                    {
                        prefixString = "B";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeMultiLineText:
                    {
                        prefixString = "M";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeLookup:
                    {
                        prefixString = "L";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeMultiSelectLookup:
                    {
                        prefixString = "S";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeDate:
                    {
                        prefixString = "D";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeTime:
                    {
                        prefixString = "C";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeInteger:
                    {
                        prefixString = "I";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeInteger64:
                    {
                        prefixString = "O";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeFloating:
                    {
                        prefixString = "R";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeFILETIME:
                    {
                        prefixString = "E";
                        break;
                    }
                case MFilesAPI.MFDataType.MFDatatypeTimestamp:
                    {
                        prefixString = "P";
                        break;
                    }
            }
            return prefixString;
        }

        /// <summary>
        /// Traditional folders map to "Y" and external views to "U". Property folders take the
        /// letter of their property data type, and any other item type yields an empty string.
        /// </summary>
        public static string getViewPrefix(MFilesAPI.FolderContentItem folderContentItem)
        {
            string prefix = string.Empty;
            if (folderContentItem.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeTraditionalFolder)
            {
                prefix = "Y";
            }
            else if (folderContentItem.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypePropertyFolder)
            {
                prefix = getViewPrefix(folderContentItem.PropertyFolder.DataType);
            }
            else if (folderContentItem.FolderContentItemType == MFilesAPI.MFFolderContentItemType.MFFolderContentItemTypeExternalView)
            {
                prefix = "U";
            }
            return prefix;
        }



        /// <summary>
        /// Converts the base64 string that has been encoded and padded into 
        /// base64uri that can be used to pass a base64 string via an URI.
        /// </summary>
        /// <param name="b64"></param>
        /// <returns>Base64 URI string</returns>
        static public string Base64ToBase64Uri(string b64)
        {
            // Swaps the two characters that are not safe in URLs and drops padding. For example,
            // "ab+/cw==" becomes "ab-_cw".
            return b64.Replace('+', '-').Replace('/', '_').Replace("=", "");
        }

        // Adapted from comments of:
        // http://en.wikipedia.org/wiki/Base64#URL_applications
        public static string Base64UriToBase64(string b64uri)
        {
            // Pad with trailing '='s to get a multiple of four.
            string szB64 = b64uri.Replace('-', '+').Replace('_', '/').Replace("%3D", "");
            // The padding count comes from the input length. Length 6 gives 4 - 2 = 2 '='
            // characters. Length 8 gives 4, which the check below treats as no padding.
            int iPad = 4 - (b64uri.Length % 4);
            if (iPad < 4)
                szB64 = szB64 + (new string('=', iPad));
            return szB64;
        }

        static public DateTime TimeStamp2DateTime(MFilesAPI.Timestamp value)
        {
            // Copies fields down to whole seconds. Out-of-range parts, such as month 0, make the
            // DateTime constructor throw ArgumentOutOfRangeException, and the result has
            // unspecified kind.
            return new DateTime((int)value.Year, (int)value.Month, (int)value.Day, (int)value.Hour, (int)value.Minute, (int)value.Second);
        }

        /// <summary>
        /// Null yields null. Otherwise the date and time are copied field by field down to whole
        /// seconds, so milliseconds are lost.
        /// </summary>
        static public MFilesAPI.Timestamp Datetime2Timetamp(DateTime? value)
        {
            if (!value.HasValue)
                return null;
            DateTime dt = value.GetValueOrDefault();
            MFilesAPI.Timestamp t = new MFilesAPI.TimestampClass();
            t.Year = (uint)dt.Year;
            t.Month = (uint)dt.Month;
            t.Day = (uint)dt.Day;
            t.Hour = (uint)dt.Hour;
            t.Minute = (uint)dt.Minute;
            t.Second = (uint)dt.Second;
            return t;
        }

        // Copy from PRIVITOR/RestHelper
        public static string GetRequestParameter(System.Web.HttpContext context, string headerName, string queryName)
        {
            // A header that is present wins even when its value is empty. Only a missing header
            // falls back to Request[queryName], which searches query string, form, cookies and
            // server variables.
            string value = GetRequestHeaderValue(context.Request.Headers, headerName);
            if (value == null)
            {
                value = context.Request[queryName];
            }
            return value;
        }

        public static bool GARTANOCompatibility
        {
            get
            {
                // True only when one comma-separated item equals "gartano" after lower-casing.
                // Items are not trimmed, so "a, gartano" does not match.
                string extensions = (GetRequestParameter(System.Web.HttpContext.Current, "X-Extensions", "extensions") ?? "").ToLower();
                return extensions.Split(new char[] { ',' }).Contains("gartano");
            }
        }

        public static bool IMLCompatibility
        {
            get
            {
                // Capabilities come from the X-ClientCapabilities header or the clientCapabilities
                // parameter, lower-cased and split on commas.
                string[] caps = (GetRequestParameter(System.Web.HttpContext.Current, "X-ClientCapabilities", "clientCapabilities") ?? "").ToLower().Split(new char[] { ',' });
                string extensions = (GetRequestParameter(System.Web.HttpContext.Current, "X-Extensions", "extensions") ?? "").ToLower();
                // True when extensions list "iml", or when capabilities include "*" and either
                // contain only "*" or lack "-unmanagedobjectssupported", or when they name
                // "unmanagedobjectssupported" without its negation. "*,foo" gives true, and
                // "*,-unmanagedobjectssupported" gives false.
                return extensions.Split(new char[] { ',' }).Contains("iml") ||
                    (caps.Contains("*") && (caps.Count() == 1 || !caps.Contains("-unmanagedobjectssupported"))) ||
                    caps.Contains("unmanagedobjectssupported") && !caps.Contains("-unmanagedobjectssupported");
            }
        }

        /// <summary>
        /// Takes the last backslash-separated segment, keeps the part before its first dot, and
        /// joins it to path with '/'. For example, ("C:\a\report.v2.xml", "x") gives "report/x".
        /// </summary>
        public static string GetFilePath(string filePath, string path)
        {
            string[] files = filePath.Split(new char[] { '\\' });
            return files[files.Length - 1].Split(new char[] { '.' })[0] + '/' + path;
        }
        public static string GetFileNameFromPath(string path)
        {
            // Returns the text after the last '/', or the whole string when it contains no '/'.
            string[] files = path.Split(new char[] { '/' });
            return files[files.Length - 1];
        }
        public static string GetAbsolutePath(string path)
        {
            // A relative path is resolved against the application's physical root folder. A rooted
            // path is returned unchanged.
            if (!Path.IsPathRooted(path))
            {
                return Path.Combine(HostingEnvironment.ApplicationPhysicalPath, path);
            }
            return path;
        }
        /// <summary>
        /// Appends an ID suffix to the name. For a document with ID 12: "Name (ID 12)" if this is
        /// the latest version the user sees, or "Name (ID 12-3)" for an older version 3. Other
        /// object types also carry the type, for example "Name (ID 101-12)" or "Name (ID
        /// 101-12-3)".
        /// </summary>
        public static string ConstructNameForFileSystem(MFilesAPI.ObjectVersion objectVersion, string nameForFileSystem)
        {
            if (objectVersion.ObjVer.Type == (int)MFilesAPI.MFBuiltInObjectType.MFBuiltInObjectTypeDocument)
            {
                if (objectVersion.ThisVersionLatestToThisUser)
                {
                    // A latest-version document reporting ID 0 keeps its name without any suffix.
                    if (objectVersion.ObjVer.ID == 0)
                    {
                        // notice: in collaboration mode when file user is not collaborator but file is actually still collaborative file, objectVersion.ObjVer.ID will return 0 
                        nameForFileSystem = String.Format("{0}", nameForFileSystem);
                    }
                    else
                        nameForFileSystem = String.Format("{0} (ID {1})", nameForFileSystem, objectVersion.ObjVer.ID);
                }
                else
                    nameForFileSystem = String.Format("{0} (ID {1}-{2})", nameForFileSystem, objectVersion.ObjVer.ID, objectVersion.ObjVer.Version);
            }
            else
            {
                if (objectVersion.ThisVersionLatestToThisUser)
                    nameForFileSystem = String.Format("{0} (ID {1}-{2})", nameForFileSystem, objectVersion.ObjVer.Type, objectVersion.ObjVer.ID);
                else
                    nameForFileSystem = String.Format("{0} (ID {1}-{2}-{3})", nameForFileSystem, objectVersion.ObjVer.Type, objectVersion.ObjVer.ID, objectVersion.ObjVer.Version);
            }
            return nameForFileSystem;

        }



        /// <summary>
        /// Maps the request's host and application path to a vault GUID using VaultDNSConfig, and
        /// returns an empty string when nothing matches. The original-host header is tried first,
        /// as an exact dictionary key, before the host-and-path key.
        /// </summary>
        public static string GetVaultByURI(LogicContext lc, HttpRequest Request)
        {
            Dictionary<string, string> dictionary = null;
            // For host "hostA" and application path "/web", this gives "hostA/web". For a root
            // application, it gives "hostA/", and the trailing slash is removed next.
            string url = Request.Url.Host + Request.ApplicationPath;
            if (url.EndsWith("/"))
            {
                url = url.Remove(url.Length - 1);
            }
            int indexOf = url.IndexOf("?");
            if (indexOf != -1)
            {
                url = Request.Url.AbsoluteUri.Substring(0, indexOf);
            }
            // This lower-cases the key. A value without a scheme does not match the protocol
            // pattern, so it keeps its text otherwise.
            url = Helper.RemoveURLProtocol(url);
            dictionary = new Dictionary<string, string>();

            string[] vaultConfigLines = new string[0];
            if (lc.Settings.SystemLevel.VaultDNSConfig.Length > 0)
                vaultConfigLines = lc.Settings.SystemLevel.VaultDNSConfig.Replace("\r", "").Split(new char[] { '\0' });
            foreach (string configLine in vaultConfigLines)
            {
                if (!string.IsNullOrEmpty(configLine))
                {
                    string[] configParts = configLine.Split(new char[] { '=' });
                    string urlKey = Helper.RemoveURLProtocol(configParts[0]);
                    // An entry with more than one '=' is skipped, and when a URL appears twice the
                    // first entry wins.
                    if ((configParts.Length == 2) && !dictionary.ContainsKey(urlKey))
                    {
                        dictionary.Add(urlKey, configParts[1]);
                    }
                }
            }
            string orgHost = Helper.GetRequestHeaderValue(Request.Headers, "M-Files-original-host");
            if (!string.IsNullOrEmpty(orgHost) && dictionary.ContainsKey(orgHost))
            {
                return dictionary[orgHost];
            }
            if (dictionary.ContainsKey(url))
            {
                return dictionary[url];
            }
            return "";
        }

        /// <summary>
        /// Percent-escapes the value. In the compatibility mode, it also rewrites _ % * . and ' as
        /// two-character underscore escapes, so the result has no percent signs or dots. For
        /// example, "a.b c" becomes "a.b%20c" and then "a_sb_p20c".
        /// </summary>
        public static string EncodeURIPart(string inputvalue)
        {
            string encodedValue = Uri.EscapeDataString(inputvalue);
            if (!GARTANOCompatibility)
            {
                return encodedValue;
            }
            string result = "";
            for (int i = 0; i < encodedValue.Length; i++)
            {
                switch (encodedValue[i])
                {
                    case '_':
                        result = result + "_u";
                        // The continue skips the plain append at the end of the loop, so the
                        // escaped character is not added a second time.
                        continue;

                    case '%':
                        result = result + "_p";
                        continue;

                    case '*':
                        result = result + "_a";
                        continue;

                    case '.':
                        result = result + "_s";
                        continue;

                    case '\'':
                        result = result + "_q";
                        continue;
                }
                result = result + encodedValue[i];
            }
            return result;
        }

        /// <summary>
        /// Reverses EncodeURIPart. In the compatibility mode, each underscore escape is turned back
        /// into its character, and then the result is percent-unescaped. For example, "a_sb_p20c"
        /// becomes "a.b%20c" and then "a.b c". An underscore at the end of the input, or followed
        /// by any other letter, throws ArgumentException.
        /// </summary>
        public static string DecodeURIPart(string inputvalue)
        {
            string objStreamString = "";
            if (GARTANOCompatibility)
            {
                while (inputvalue.Length > 0)
                {
                    if (inputvalue[0] == '_')
                    {
                        inputvalue = inputvalue.Remove(0, 1);
                        if (inputvalue.Length == 0)
                        {
                            throw new ArgumentException("Invalid URI part encoding.");
                        }
                        switch (inputvalue[0])
                        {
                            case 'u':
                                objStreamString = objStreamString + "_";
                                break;

                            case 'p':
                                objStreamString = objStreamString + "%";
                                break;

                            case 'a':
                                objStreamString = objStreamString + "*";
                                break;

                            case 's':
                                objStreamString = objStreamString + ".";
                                break;

                            case 'q':
                                objStreamString = objStreamString + "'";
                                break;

                            default:
                                throw new ArgumentException("Invalid URI part encoding.");
                        }
                    }
                    else
                    {
                        objStreamString = objStreamString + inputvalue[0];
                    }
                    // Removes the current character after it has been handled. In an escape, this
                    // is the letter that follows the underscore, which was removed earlier.
                    inputvalue = inputvalue.Remove(0, 1);
                }
            }
            else
            {
                objStreamString = inputvalue;
            }
            return Uri.UnescapeDataString(objStreamString);
        }

        public static string RemoveURLProtocol(string url)
        {
            url = url.ToLower();
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^http(s)?://([\\w-]+.)+[\\w-]+(/[\\w- ./?%&=])?$");
            if (!regex.IsMatch(url))
            {
                return url;
            }
            else
            {
                if (url.StartsWith("http:"))
                {
                    url = url.Substring(7);
                }
                else if (url.StartsWith("https:"))
                {
                    url = url.Substring(8);
                }
            }
            return url;
        }

        /// <summary>
        /// Writes to the M-Files application log. Please note that some log messages may not be 
        /// very readable when written to the system's event log.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="type"></param>
        public static void WriteToApplicationLog(string msg, System.Diagnostics.EventLogEntryType type, bool fullLogging = false, string guid = "")
        {
            System.Diagnostics.EventLog log;

            // Information entries are written only when fullLogging is set. Errors and warnings
            // are written in every case.
            if ((type == System.Diagnostics.EventLogEntryType.Error || type == System.Diagnostics.EventLogEntryType.Warning) || fullLogging)
            {
                log = new System.Diagnostics.EventLog();
                log.Source = "M-Files";

                // Longer messages are cut to their first 30000 characters before writing.
                int charsLimit = 30000;

                if (!string.IsNullOrEmpty(msg))
                {
                    if (msg.Length > charsLimit)
                    {
                        msg = msg.Substring(0, charsLimit);
                    }
                }

                // The ID depends on the entry type, with the first value used for errors. Only the
                // low 16 bits of the chosen ID reach EventInstance.
                long intEventId = (long)3221487619;
                if (type == System.Diagnostics.EventLogEntryType.Information)
                {
                    intEventId = (long)262148;
                }
                else if (type == System.Diagnostics.EventLogEntryType.Warning)
                {
                    intEventId = (long)2147745797;
                }
                // The message goes in as the single insertion string, with category 0.
                log.WriteEvent(new System.Diagnostics.EventInstance(intEventId & 0xFFFF, 0, type), null, new object[] { msg });
            }
        }

        /// <summary>
        /// returns a HTTP error data presentable in a browser or event log, creates own reference ID for user or sysadmin to correlate errors
        /// </summary>
        /// <param name="error">An RESTError object.</param>
        /// <returns></returns>
        public static string FormatExceptionDetailsForEventLog(RESTError error, string errorReferenceId = "", string exMessage = "")
        {

            // A new GUID gives each report its own reference ID when the caller did not supply
            // one.
            if (errorReferenceId == "")
            {
                errorReferenceId = Guid.NewGuid().ToString();
            }

            StringBuilder exMessageBuilder = new StringBuilder();

            // HttpContext.Current must be non-null here, because the request is read before the
            // error is checked for null.
            HttpRequest oRequest = HttpContext.Current.Request;

            // A null error yields an empty string, not a partial report.
            if (error == null)
            {
                return string.Empty;
            }

            exMessageBuilder.AppendLine(I18n.GetString("EventLog.MFilesVersion") + I18n.MFVersion);
            exMessageBuilder.AppendLine();
            exMessageBuilder.AppendLine(String.Format(I18n.GetString("EventLog.ErrorDescription"), errorReferenceId));
            exMessageBuilder.AppendLine();
            exMessageBuilder.AppendLine(I18n.GetString("EventLog.ExceptionInformation"));
            exMessageBuilder.AppendLine();
            exMessageBuilder.AppendLine(I18n.GetString("EventLog.Name") + error.ExceptionName ?? string.Empty);
            exMessageBuilder.AppendLine(I18n.GetString("EventLog.Message") + exMessage + error.Message ?? string.Empty);
            // The error's own URL is preferred over the current request's address.
            if (error.URL != null)
            {
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.URL") + error.URL);
            }
            else if (oRequest != null && oRequest.Url != null && oRequest.Url.AbsoluteUri != null)
            {
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.URL") + oRequest.Url.AbsoluteUri);
            }

            if (error.Method != null)
            {
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.Method") + error.Method);
            }
            exMessageBuilder.AppendLine(I18n.GetString("EventLog.StatusCode") + error.Status);
            exMessageBuilder.AppendLine();
            exMessageBuilder.AppendLine(I18n.GetString("EventLog.StackTrace"));
            exMessageBuilder.AppendLine();
            exMessageBuilder.AppendLine(error.Stack);

            if (oRequest != null && oRequest.Browser != null)
            {
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.BrowserInformation"));
                exMessageBuilder.AppendLine();

                // Edge and Opera are detected from the user-agent string, and the version is
                // everything after the last "Edge/" or "OPR/". A user agent ending "Edge/18.1"
                // reports "18.1". Other browsers use the parsed browser capabilities.
                if (oRequest.UserAgent != null && oRequest.UserAgent.IndexOf("Edge") > -1)
                {
                    exMessageBuilder.AppendLine(I18n.GetString("EventLog.BrowserName") + "Edge");
                    exMessageBuilder.AppendLine(I18n.GetString("EventLog.MajorVersion") + oRequest.UserAgent.Split(new[] { "Edge/" }, StringSplitOptions.None).Last());
                }
                else if (oRequest.UserAgent != null && oRequest.UserAgent.IndexOf("OPR") > -1)
                {
                    exMessageBuilder.AppendLine(I18n.GetString("EventLog.BrowserName") + "Opera");
                    exMessageBuilder.AppendLine(I18n.GetString("EventLog.MajorVersion") + oRequest.UserAgent.Split(new[] { "OPR/" }, StringSplitOptions.None).Last());
                }
                else
                {
                    exMessageBuilder.AppendLine(I18n.GetString("EventLog.BrowserName") + oRequest.Browser.Browser);
                    exMessageBuilder.AppendLine(I18n.GetString("EventLog.MajorVersion") + oRequest.Browser.MajorVersion);
                }

                exMessageBuilder.AppendLine(I18n.GetString("EventLog.SupportsFrames") + oRequest.Browser.Frames);
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.SupportsTables") + oRequest.Browser.Tables);
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.SupportsCookies") + oRequest.Browser.Cookies);

                if (oRequest.Browser.EcmaScriptVersion != null)
                {
                    exMessageBuilder.AppendLine(I18n.GetString("EventLog.SupportsJavascript") + oRequest.Browser.EcmaScriptVersion.ToString());
                }
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.SupportsJavaApplets") + oRequest.Browser.JavaApplets);
                exMessageBuilder.AppendLine();
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.SystemInformation"));
                exMessageBuilder.AppendLine();
                exMessageBuilder.AppendLine(I18n.GetString("EventLog.OperatingSystemPlatform") + oRequest.Browser.Platform);
            }

            return exMessageBuilder.ToString();
        }

        /// <summary>
        /// Returns an exception statement that is formatted in a pretty way
        /// for the M-Files application log. Exception detail text explains the exception to 
        /// the user or system administrator.
        /// </summary>
        /// <param name="error">An exception object.</param>
        /// <returns></returns>
        public static string FormatExceptionDetailsForEventLog(Exception error, string errorReferenceId="", string exMessage="")
        {
            // Wraps the exception in a RESTError and prefixes exMessage to its message. The report
            // is then built by the RESTError overload, which creates a fresh reference ID.
            RESTError logMessage = new RESTError(null, null, error);
            logMessage.Message = exMessage + logMessage.Message;
            return Helper.FormatExceptionDetailsForEventLog(logMessage);
        }
        /// <summary>
        /// Every return path yields true. The real effect is to remove the url query parameter
        /// unless its lower-cased value is exactly one of the five page names. "url=Listing.aspx"
        /// is kept in its original case, while a path or full address is removed.
        /// </summary>
        public static bool HasValidRedirectURL(HttpRequest request)
        {
            List<string> validRedirectURLs = new List<string>();
            validRedirectURLs.Add("default.aspx");
            validRedirectURLs.Add("openfile.aspx");
            validRedirectURLs.Add("configuration.aspx");
            validRedirectURLs.Add("listing.aspx");
            validRedirectURLs.Add("metadatacard.aspx");

            string url = request.QueryString["url"];
            if (string.IsNullOrEmpty(url))
            {
                return true;
            }
            // Lower-casing only affects the comparison below; a kept parameter keeps its original
            // case in the query string.
            url = url.ToLower();
            // IsReadOnly = false
            typeof(NameValueCollection).GetProperty("IsReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(request.QueryString, false, null);

            // QueryString is read-only, so the line above clears its non-public IsReadOnly flag
            // through reflection before Remove. The collection stays writable for the rest of the
            // request.
            if (!validRedirectURLs.Contains(url))
            {
                request.QueryString.Remove("url");
            }
            return true;
        }

        public static string GetUserIPAddress(HttpRequest Request)
        {
            string UserIPAddress = "";
            // The X-Forwarded-For value is returned exactly as sent, which can be a
            // comma-separated list of addresses. UserHostAddress is used only when the header is
            // absent or empty.
            UserIPAddress = GetRequestHeaderValue(Request.Headers, "X-Forwarded-For");
            if (string.IsNullOrEmpty(UserIPAddress))
            {
                UserIPAddress = Request.UserHostAddress;
            }

            return UserIPAddress;
        }

        public static void SetApplicationSessionTokens()
        {
            // Requires session state, because the session ID keys every token entry.
            SetApplicationSessionTokens(HttpContext.Current.Session.SessionID);
        }

        /// <summary>
        /// For the session, makes sure application state holds a random anti-forgery cookie name
        /// and value and a CSRF token. Each is a 32-character hex string from Guid "N" format, and
        /// existing entries are reused. The cookie is then added to the response if the browser did
        /// not send one. Exceptions are written to the file log and not rethrown.
        /// </summary>
        public static void SetApplicationSessionTokens(string sessionID)
        {
            try
            {
                HttpContext context = HttpContext.Current;

                // Anti Forge Token Key/Value cookie on IIS (which existed to resolve making one URL on IIS to work from another
                //    URL with same backend -- VTA 26024) maps over to the same key-value pair as CSRF_Token. We still need the cookie on an
                //    URL like the localhost/GARTANO (which was used to resolve the VTA 26024 issue), so we will populate both Key-Value pair and
                //    CSRF_Token in app cache. 

                string AntiForgeTokenKey;
                string AntiForgeTokenValue;
                // Antiforge key-value
                string AntiForgeTempKey = sessionID + AntiForgeToken_KEY;
                string AntiForgeTempValue = sessionID + AntiForgeToken_Value;
                // If either half is missing, both are regenerated, so the name and value always
                // form a pair created together.
                if (context.Application[AntiForgeTempKey] == null || context.Application[AntiForgeTempValue] == null)
                {
                    context.Application[AntiForgeTempKey] = AntiForgeTokenKey = Guid.NewGuid().ToString("N");
                    context.Application[AntiForgeTempValue] = AntiForgeTokenValue = Guid.NewGuid().ToString("N");
                }
                else
                {
                    AntiForgeTokenKey = context.Application.Get(AntiForgeTempKey).ToString();
                    AntiForgeTokenValue = context.Application.Get(AntiForgeTempValue).ToString();
                }
               
                // CSRF_Token
                log(String.Format("SetApplicationSessionTokens :{0}    SessionID: {1},{0}    AppState AFT Key   '{2}' => '{3}'{0}    AppState AFT Value '{4}' => '{5}'",
                    Environment.NewLine,
                    StringExtensions.ToPartiallyMasked(sessionID),
                    StringExtensions.ToPartiallyMasked(AntiForgeTempKey, 10, 7),
                    StringExtensions.ToPartiallyMasked(AntiForgeTokenKey, 10, 7),
                    StringExtensions.ToPartiallyMasked(AntiForgeTempValue, 10, 7),
                    StringExtensions.ToPartiallyMasked(AntiForgeTokenValue, 10, 7)));
                // Created once per session and not returned or changed later in this method.
                if (context.Application[sessionID + CSRF_Token] == null)
                {
                    context.Application[sessionID + CSRF_Token] = Guid.NewGuid().ToString("N");
                }
                // set AntiForge cookie onto browser's cookie container.
                DateTime expireTime = DateTime.Now.AddYears(1);

                // A cookie is sent only when the browser lacks one with this name. It has root
                // path, HttpOnly and a one-year expiry, and is marked Secure when IsSecureURL sees
                // HTTPS directly or through forwarding headers.
                if (context.Request.Cookies[AntiForgeTokenKey] == null)
                {
                    if (IsSecureURL(context.Request))
                    {
                        context.Response.Cookies.Add(new HttpCookie(AntiForgeTokenKey, AntiForgeTokenValue) { Path = "/", Expires = expireTime, HttpOnly = true, Secure = true });
                    }
                    else
                    {
                        context.Response.Cookies.Add(new HttpCookie(AntiForgeTokenKey, AntiForgeTokenValue) { Path = "/", Expires = expireTime, HttpOnly = true });
                    }
                }

            }
            catch (Exception ex)
            {
                log(String.Format("SetApplicationSessionTokens > Exception : {0}", ex.Message));
            }
        }

        /// <summary>
        /// Clears the Anti-Framework token. Since this token is embedded into application state 
        /// and cookies, it must be removed both from application state and cookies.
        /// 
        /// Anti-framework token is part of Session state and is removed after the session ends.
        /// </summary>
        public static void ClearAntiForgeToken()
        {
            // Any exception, including a missing session, is swallowed, so callers cannot tell
            // whether anything was cleared.
            try
            {
                HttpContext context = HttpContext.Current;

                // remove both from application state and cookies
                if (context != null)
                {
                    // The stored key is the cookie's name, so it must be read before the
                    // application-state entries are removed below.
                    object antiForgeKeyObj = context.Application[context.Session.SessionID + AntiForgeToken_KEY];
                    // set the expiry time one day earlier so the cookies are properly removed
                    DateTime expireTime = DateTime.Now.AddDays(-1);
                    // Sending the same cookie name with an expiry in the past makes the browser
                    // delete it. SetCookie replaces any same-named cookie already in the response.
                    if (antiForgeKeyObj != null)
                        HttpContext.Current.Response.SetCookie(new HttpCookie(antiForgeKeyObj.ToString()) { Expires = expireTime });
                    context.Application.Remove(context.Session.SessionID + AntiForgeToken_KEY);
                    context.Application.Remove(context.Session.SessionID + AntiForgeToken_Value);
                }
            }
            catch (Exception) { }
        }

        public static void ClearCSRFToken_AntiForgeToken()
        {
            // CSRF_Token
            Helper.ClearAntiForgeToken();
            // Clears the anti-forgery pair first, then the session's CSRF token and its validate
            // entry from application state.
            HttpContext context = HttpContext.Current;
            if (context != null)
            {
                context.Application.Remove(context.Session.SessionID + CSRF_Token);
                context.Application.Remove(context.Session.SessionID + Validate_CSRF_Token);
            }
        }

        /// <summary>
        /// Encodes a string to be displayed as a string in HTML.
        /// </summary>
        /// <param name="unencodedString">String to encode.</param>
        /// <returns>Encoded HTML output.</returns>
        public static string HtmlEncode(string unencodedString)
        {
			// The setting is re-read on every call, so a configuration change takes effect on the
			// next call, and the shared flag is overwritten each time.
			Boolean.TryParse(ConfigurationManager.AppSettings["EncodeAllCharacters"], out IsAllCharactersEncodeEnabled);
			// Every character, letters included, becomes a decimal numeric reference. For example,
			// "a<" becomes "&#97;&#60;".
			if (IsAllCharactersEncodeEnabled)
            {
                StringBuilder encodedString = new StringBuilder();
                int strLength = unencodedString.Length;
                for (int i = 0; i < strLength; ++i)
                {
                    Char c = unencodedString[i];
                    encodedString.Append("&#");
                    encodedString.Append((int)c);
                    encodedString.Append(";");
                }
                return encodedString.ToString();
            }
            return HttpUtility.HtmlEncode(unencodedString);
        }

        /// <summary>
        /// Encodes a string to be displayed as an input element's value attribute in HTML.
        /// </summary>
        /// <param name="unencodedString">String to encode.</param>
        /// <returns>Encoded HTML output.</returns>
        public static string HtmlAttributeEncode(string unencodedString)
        {
            // Same output as HtmlEncode, including the encode-everything mode.
            return HtmlEncode(unencodedString);
        }

        /// <summary>
        /// Encodes a string to be displayed as a HTTP request parameter.
        /// </summary>
        /// <param name="unencodedUri">URI to encode.</param>
        /// <returns>The encoded output.</returns>
        public static string UrlEncode(string unencodedUri)
        {
            Boolean.TryParse(ConfigurationManager.AppSettings["EncodeAllCharacters"], out IsAllCharactersEncodeEnabled);
			if (IsAllCharactersEncodeEnabled)
			{

				StringBuilder encodedString = new StringBuilder();
				int strLength = unencodedUri.Length;
				for (int i = 0; i < strLength; ++i)
				{
					int asciiValue = unencodedUri[i];
					// Each char code from 16 through 255 becomes '%' plus uppercase hex. The lower
					// bound keeps the hex at two digits: 16 gives "%10" and 255 gives "%FF". For
					// example, "a b" gives "%61%20%62".
					if (asciiValue > 15 && asciiValue < 256)
					{
						encodedString.Append("%");
						encodedString.Append(asciiValue.ToString("X"));
					}
				}
				return encodedString.ToString();
			}
            // HttpUtility.UrlEncode writes spaces as '+' and encodes other characters as UTF-8
            // percent sequences.
            return HttpUtility.UrlEncode(unencodedUri);
        }


        public static MFilesAPI.MFilesVersion CreateMFilesVersionFromString(string version)
        {
            string[] v = version.Split(new char[] { '.' });
            MFilesAPI.MFilesVersion mFilesVersion = new MFilesAPI.MFilesVersion();
            mFilesVersion.Major = int.Parse(v[0]);
            mFilesVersion.Minor = int.Parse(v[1]);
            mFilesVersion.Build = int.Parse(v[2]);
            mFilesVersion.Patch = int.Parse(v[3]);
            return mFilesVersion;
        }

        public static bool IsSecureURL(HttpRequest httpRequest)
        {
            bool isHttps = false;

            string xForwardedProto = Helper.GetRequestHeaderValue(httpRequest.Headers, "X-Forwarded-Proto");
            string forwarded = Helper.GetRequestHeaderValue(httpRequest.Headers, "Forwarded");

            if (httpRequest != null)
            {
                // HTTPS is recognised from any of three sources: the URL scheme, an
                // X-Forwarded-Proto of "https" in any case, or "proto=https" anywhere in the
                // Forwarded header, as in "for=x;proto=https".
                if (httpRequest.Url.Scheme.Equals(Uri.UriSchemeHttps, StringComparison.CurrentCultureIgnoreCase)
                    || (xForwardedProto != null && string.Equals(xForwardedProto, "https", StringComparison.OrdinalIgnoreCase))
                    || (forwarded != null && forwarded.IndexOf("proto=https", StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    isHttps = true;
                }

            }

            return isHttps;
        }

        /// <summary>
        /// Sets Additional info for connection data.
        /// </summary>
        /// <param name="connectionData"></param>
        private static void SetAdditionalInfo(MFilesAPI.ConnectionData connectionData)
        {
            // Without a current request, the method changes nothing on the connection data.
            if (HttpContext.Current != null && HttpContext.Current.Request != null)
            {
                // Client certificate is used to bypass 2-factor auth. (if used)
                // Load client certificate first from the request and if available, it will be 
                // used for the whole session.
                bool certificateChanged = false;
                bool certificateFound = false;
                bool certificateValid = false;
                // A certificate negotiated by the server is used first. Only when none is present
                // is the configured header read as a base64-encoded certificate.
                HttpClientCertificate hcc = HttpContext.Current.Request.ClientCertificate;
                if (hcc != null && hcc.IsPresent)
                {
                    // Client certificates available from ASP.Net
                    certificateFound = true;
                    certificateValid = hcc.IsValid;
                }
                else if (!string.IsNullOrEmpty(Options.Default.AcceptedClientCertificateHeader))
                {
                    // Attempt to load client certificate from request that we've received.
                    string certBase64 = Helper.GetRequestHeaderValue(HttpContext.Current.Request.Headers, Options.Default.AcceptedClientCertificateHeader);
                    if (!string.IsNullOrEmpty(certBase64))
                    {
                        try
                        {
                            // Invalid base64 or certificate bytes throw here and are logged as
                            // Information with fullLogging, so the entry is written.
                            // certificateFound then stays false.
                            X509Certificate2 certFromHeader = new X509Certificate2(Convert.FromBase64String(certBase64));
                            certificateFound = true;

                            // Check that certificate is valid and trusted.
                            certificateValid = IsValidClientCertificate(certFromHeader);
                        }
                        catch (Exception e)
                        {
                            Helper.WriteToApplicationLog(Helper.FormatExceptionDetailsForEventLog(e), System.Diagnostics.EventLogEntryType.Information, true);
                        }
                    }
                }

                // The validated flag is set only when a certificate was found. Otherwise the
                // ConnectionData default is left as it was.
                if (certificateFound)
                    connectionData.ClientCertificateValidated = certificateValid;


                // A device token and client type are attached only when the request names a vault.
                // The client type must parse as an integer before it is cast to the enum.
                if (Helper.GetRequestParameter(HttpContext.Current, "X-Vault", "vault") != null)
                {
                    string deviceToken = GetRequestParameter(HttpContext.Current, "X-DeviceToken", "deviceToken");
                    string strClientType = GetRequestParameter(HttpContext.Current, "X-ClientType", "clientType");
                    int clientType;
                    if (deviceToken != null && deviceToken.Length > 0 && Int32.TryParse(strClientType, out clientType) == true)
                    {
                        connectionData.ClientDeviceToken = deviceToken;
                        connectionData.ClientType = (MFilesAPI.MFClientType)clientType;
                    }
                }
            }
        }

        /// <summary>
        /// Sets client capabilities.
        /// </summary>
        /// <param name="connectionData"></param>
        private static void SetClientCapabilities(MFilesAPI.ConnectionData connectionData)
        {
            // GARTANO never uses optional features by default to prevent version parsing errors
            SetAllCapabilitiesEnabled(connectionData.ClientCapabilities, false);
            // Baseline: every capability is switched off, then exactly these two are switched on.
            connectionData.ClientCapabilities.PropertyDefSearchabilitySupported = true;
            connectionData.ClientCapabilities.UnknownFileSizeSupported = true;


            // X-ClientCapabilities header overrides all capability settings
            string strCapabilities = GetRequestParameter(HttpContext.Current, "X-ClientCapabilities", "clientCapabilities");
            // Named capabilities are applied on top of the baseline, so the two above stay on
            // unless listed with '-'. A list starting with "*" switches everything on first.
            if (strCapabilities != null && strCapabilities != "")
            {
                SetCapabilitiesFromArray(strCapabilities.Split(new char[] { ',' }),
                    connectionData.ClientCapabilities);
            }
            else
            {
                // set capabilities based on X-Extensions header
                string strExtensions = GetRequestParameter(HttpContext.Current, "X-Extensions", "extensions");
                // Without a capabilities list, unmanaged-object support is on only when the
                // extensions include "iml" exactly, after lower-casing. A missing extensions value
                // means off.
                connectionData.ClientCapabilities.UnmanagedObjectsSupported = strExtensions == null || (strExtensions == null) ? false : (strExtensions.ToLower().Split(new char[] { ',' }).Contains("iml"));
            }

            return;
        }

        /// <summary>
        /// Sets capabilities according to provided capabilities array.
        ///     
        /// </summary>
        /// <param name="capabilities"></param>
        /// <param name="clientCapabilities"></param>
        private static void SetCapabilitiesFromArray(string[] capabilities, MFilesAPI.ClientCapabilities clientCapabilities)
        {
            // special case
            if (capabilities.First() == "*")
            {
                // A leading "*" switches all capabilities on. The loop below then also sees "*",
                // which matches no property and changes nothing.
                SetAllCapabilitiesEnabled(clientCapabilities, true);
            }

            // Go through array and set capabilities accordingly
            for (int i = 0; i < capabilities.Count(); i++)
            {
                string capability = capabilities[i];
                bool capabilityEnabled = true;

                if (capability.StartsWith("-"))
                {
                    // A leading '-' means "disable", so "*,-Foo" turns everything on and then Foo
                    // off.
                    capability = capability.Remove(0, 1);
                    capabilityEnabled = false;
                }

                SetCapabilityEnabled(capability, capabilityEnabled, clientCapabilities);
            }
        }

        /// <summary>
        /// Sets all client capabilities.
        /// </summary>
        /// <param name="clientCapabilities"></param>
        /// <param name="capabilitiesEnabled"></param>
        private static void SetAllCapabilitiesEnabled(MFilesAPI.ClientCapabilities clientCapabilities, bool capabilitiesEnabled)
        {
            // Go through all IClientCapabilities properties and set them all to same value 
            // (C# 4.0 supports capability reflection)
            System.Type objectType = typeof(MFilesAPI.IClientCapabilities);
            // Uses reflection to set every public property of the capabilities interface to the
            // same value.
            foreach (System.Reflection.PropertyInfo capability in objectType.GetProperties())
            {
                capability.SetValue(clientCapabilities, capabilitiesEnabled, null);
            }
        }

        /// <summary>
        /// Sets client capability.
        /// </summary>
        /// <param name="capabilityName"></param>
        /// <param name="capabilityEnabled"></param>
        /// <param name="clientCapabilities"></param>
        private static void SetCapabilityEnabled(string capabilityName, bool capabilityEnabled, MFilesAPI.ClientCapabilities clientCapabilities)
        {
            // Names that match no property are ignored without error.
            System.Reflection.PropertyInfo capabilityProperty = typeof(MFilesAPI.IClientCapabilities).GetProperty(capabilityName);

            // Make sure capability is found (capabilities are not case sensitive)
            if (capabilityProperty != null)
            {
                capabilityProperty.SetValue(clientCapabilities, capabilityEnabled, null);
            }
        }

        /// <summary>
        /// Creates connection data. This functions sets extended connection data automatically.
        /// This code was inserted into private methods and created public method CreateConnectionData 
        /// as a replacement. Same method is used by PRIVITOR and GARTANO.
        /// </summary>
        /// <param name="timeZone"></param>
        /// <param name="timeZoneRuleVersion"></param>
        /// <param name="usingDaylightSaving"></param>
        /// <returns></returns>
        public static MFilesAPI.ConnectionData CreateConnectionData(MFilesAPI.TimeZoneInformation timeZoneInformation, string protocolSequence, string networkAddress, string endPoint, bool encryptedConnection, string localComputerName, bool allowAnonymousConnection, bool allowUsingAuthenticationPlugins, string hostname, string clientCulture)
        {
            MFilesAPI.ConnectionData connectionData = new MFilesAPI.ConnectionData();
            SetAdditionalInfo(connectionData);//This must be before setting client capabilities
            SetClientCapabilities(connectionData);
            // A null time zone leaves the ConnectionData's existing time-zone setting in place.
            if (timeZoneInformation != null)
            {
                connectionData.TimeZone = timeZoneInformation;
            }
            connectionData.ProtocolSequence = protocolSequence;
            connectionData.NetworkAddress = networkAddress;
            connectionData.Endpoint = endPoint;
            connectionData.EncryptedConnection = encryptedConnection;
            connectionData.LocalComputerName = localComputerName;
            connectionData.AllowAnonymousConnection = allowAnonymousConnection;
            connectionData.AllowUsingAuthenticationPlugins = allowUsingAuthenticationPlugins;
            // GetVault passes an empty string here when it has no request.
            connectionData.LogicalTargetServer = hostname;
            connectionData.ClientCulture = clientCulture;
            return connectionData;
        }


        /// <summary>
        /// Checks whether client certificate is valid.
        /// </summary>
        /// <param name="certificate"></param>
        /// <returns></returns>
        private static bool IsValidClientCertificate(X509Certificate2 certificate)
        {
            // No certificate provided.
            if (certificate == null)
                return false;

            // Check that certificate hasn't expired.
            if (DateTime.Compare(DateTime.Now, certificate.NotBefore) < 0 ||
                    DateTime.Compare(DateTime.Now, certificate.NotAfter) > 0)
                return false;

            X509ChainPolicy chainPolicy = new X509ChainPolicy();
            // Revocation is not checked. Validity depends on the time window above and on the
            // chain statuses checked below.
            chainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;

            // The chain is built using the machine's certificate stores.
            X509Chain chain = new X509Chain(true);
            chain.ChainPolicy = chainPolicy;
            // The Build result is not used. The verdict comes from the overall chain status and
            // every element's status, and any status other than NoError fails it.
            chain.Build(certificate);
            bool certificateValid = true;
            foreach (X509ChainStatus chainStatus in chain.ChainStatus)
            {
                if (chainStatus.Status != X509ChainStatusFlags.NoError)
                {
                    certificateValid = false;
                }
            }
            foreach (X509ChainElement element in chain.ChainElements)
            {
                foreach (X509ChainStatus x509ChainStatus in element.ChainElementStatus)
                {
                    if (x509ChainStatus.Status != X509ChainStatusFlags.NoError)
                    {
                        certificateValid = false;
                    }
                }
            }

            if (!certificateValid)
                return false;

            return true;
        }

        public static string GetDispositionHeaderData(string dispositionType, string fileName, LogicContext logicContext)
        {
            // With UTF-8 file names enabled and a browser that is not IE, an RFC 5987 parameter is
            // added. For "a b.txt" the header becomes: attachment; filename="a b.txt";
            // filename*=utf-8''a%20b.txt.
            string contentDisposition = dispositionType + "; filename=\"" + fileName + "\"";
            if (logicContext.Options.Utf8FilenamesInContentDispositionEnabled)
            {
                string browserString = HttpContext.Current.Request.Browser.Browser;
                if (browserString != "IE" && browserString != "InternetExplorer")
                {
                    contentDisposition = contentDisposition + "; filename*=utf-8\'\'" + HttpUtility.UrlPathEncode(fileName);
                }
            }
            return contentDisposition;

        }

        public static bool IsKeyAvailableInRequestHeader(NameValueCollection httpRequestHeaders, string keyToSearch)
        {
            // Checks whether the header name is present, matching it case-insensitively.
            return httpRequestHeaders.AllKeys.Contains(keyToSearch, StringComparer.OrdinalIgnoreCase);
        }

        public static string GetRequestHeaderValue(NameValueCollection httpRequestHeaders, string keyToSearch)
        {
            // Finds the first header key that equals the name case-insensitively and returns its
            // value, or null when there is none. A header sent more than once yields its values
            // joined by commas.
            var valuesInHeader = httpRequestHeaders.AllKeys.FirstOrDefault(hKey => string.Equals(hKey, keyToSearch, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(valuesInHeader))
            {
                return httpRequestHeaders[valuesInHeader];
            }

            return null;
        }

        public static string[] GetRequestHeaderValues(NameValueCollection httpRequestHeaders, string keyToSearch)
        {
            // Same lookup as GetRequestHeaderValue, but a repeated header yields each value as its
            // own array element.
            var valuesInHeader = httpRequestHeaders.AllKeys.FirstOrDefault(hKey => string.Equals(hKey, keyToSearch, StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrEmpty(valuesInHeader))
            {
                return httpRequestHeaders.GetValues(valuesInHeader);
            }

            return null;
        }

        /// <summary>
        /// The request's headers, open for Add/Set/Remove. Outside IIS's integrated pipeline (Mono) the collection is
        /// read-only and those calls throw PlatformNotSupportedException; clearing its read-only flag lets them through.
        /// </summary>
        public static NameValueCollection WritableHeaders(HttpRequest request)
        {
            // The flag is cleared on the request's own collection, so the change lasts for the
            // rest of that request.
            NameValueCollection headers = request.Headers;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(headers, false, null);
            return headers;
        }

        public static XDocument GetWopiDiscovery(string discoveryUri)
        {
            XDocument wopiDiscovery = null;
            string xml = "";
            // An empty URI skips the download, and the method returns null.
            if (!string.IsNullOrEmpty(discoveryUri))
            {
                try
                {
                    WebClient client = new WebClient();
                    // Any download failure leaves xml empty and the result null. XML that
                    // downloads but fails to parse throws from XDocument.Parse.
                    xml = client.DownloadString(discoveryUri);
                }
                catch (Exception) {
                    xml = "";
                }
            }
            if (!string.IsNullOrEmpty(xml))
            {
                wopiDiscovery = XDocument.Parse(xml);
            }
            return wopiDiscovery;            
        }

        /// <summary>
        /// The last entry written. Entries carry a thread ID and a time to the second, so only an
        /// identical message from the same thread in the same second is suppressed.
        /// </summary>
        private static string m_lastLogOutput = "";

        /// <summary>
        /// Read once when the type initializes. It is a comma-separated list, and a request whose
        /// path contains any item writes no log entries.
        /// </summary>
        private static string ExcludedPathsForWOPI = ConfigurationManager.AppSettings["ExcludedPathsForWOPI"];

        /// <summary>
        /// Comma-separated substrings. Any formatted entry containing one of them is not written.
        /// </summary>
        private static string ExcludedStringsForWOPI = ConfigurationManager.AppSettings["ExcludedStringsForWOPI"];

        /// <summary>
        /// Logging happens only when this app setting equals "true", case-insensitively.
        /// </summary>
        private static string WOPILogErrors = ConfigurationManager.AppSettings["WOPILogErrors"];

        /// <summary>
        /// Return an object as a string.
        /// Use this instead of System.Object.ToString because, 
        /// unlike ToString, this function can handle object references of value null.  
        /// </summary>
        /// <param name="o">The object to return ToString for</param>
        /// <param name="nullindicator">The value to return if object o is null</param>
        /// <returns>The string value of the object.</returns>
        public static string ToString(object o, string nullindicator = "<null>")
        {
            if (o == null)
                return nullindicator;
            else
                return o.ToString();
        }

        public static string ToStringMax(object o, int maxLength, string nullindicator = "<null>")
        {
            // Clamps to the string's length, so ("abcdef", 3) gives "abc" and ("ab", 3) gives
            // "ab". A null object with max 3 gives "<nu". A negative maximum makes Substring
            // throw.
            string s = ToString(o, nullindicator);
            maxLength = (s.Length < maxLength) ? s.Length
                                                   : maxLength;

            return s.Substring(0, maxLength);
        }

        static System.Diagnostics.Process CurrentProcess
        {
            get
            {
                // Cached on first use and only read for the process ID in the log file name.
                if (m_process == null)
                    m_process = System.Diagnostics.Process.GetCurrentProcess();

                return m_process;
            }
        }

        /// <summary>
        /// Serialises every log call in the process, covering formatting, duplicate checking and
        /// the file write.
        /// </summary>
        static object s_lockObj = new object();

        static bool allowRecursion = false;

        /// <summary>
        /// Captured from the first call that has a live HttpContext. Later calls can then map the
        /// App_Data path even when no request is current.
        /// </summary>
        private static HttpServerUtility Server { get; set; }

        private static System.Diagnostics.Process m_process = null;

        /// <summary>
        /// Opened on the first entry that gets written and reused by every later entry. The hour in
        /// its name is the hour of that first entry.
        /// </summary>
        private static FileStream s_logFile;

        /// <summary>
        /// Appends one entry to the file log after passing several gates in order: a server object,
        /// the enabling setting, an existing App_Data folder, the excluded request paths, a
        /// non-empty formatted entry, the excluded strings, and a differing previous entry.
        /// Everything runs under one lock, and exceptions from formatting or writing are caught.
        /// </summary>
        public static void log(object data, string prefix = null)
        {
            lock (s_lockObj)
            {
                try
                {
                    if (Server == null && HttpContext.Current != null)
                    {
                        Server = HttpContext.Current.Server;
                    }
                    if (Server == null)
                    {
                        return;
                    }
                    // exit if WOPI debugging is not enabled
                    if (string.IsNullOrEmpty(WOPILogErrors) || WOPILogErrors.ToLower() != "true")
                    {
                        return;
                    }

                    // The log file lives in the application's App_Data folder, and nothing is
                    // logged if that folder does not exist.
                    string appPath = Server.MapPath("~/App_Data/");
                    if (Directory.Exists(appPath) == false)
                        return;

                    // exclude values comes from web.config file appsettings
                    if (!string.IsNullOrEmpty(ExcludedPathsForWOPI))
                    {
                        string[] pathsToExclude = ExcludedPathsForWOPI.Split(',');
                        foreach (string pathToExclude in pathsToExclude)
                        {
                            // The path check reads HttpContext.Current, so a call without a
                            // current request throws here, and the outer catch handles it.
                            if (HttpContext.Current.Request.Path.Contains(pathToExclude))
                            {
                                return;
                            }
                        }
                    }

                    var settings = new Newtonsoft.Json.JsonSerializerSettings { NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore };

                    string logString = "";

                    // For handler objects the prefix alone is logged. For other serialized objects
                    // it is put in front of the JSON, and plain strings ignore it.
                    if (data is HttpHandler)
                    {
                        logString = prefix;
                    }
                    else if (data is LogicContext)
                    {
                        // this is not serialized due to causing a stack overflow while serializing a logic context
                        LogicContext lc = data as LogicContext;
                        MFilesAPI.Vault vault = lc.Vault;
                        int loggedInUser = -1;
                        // A context without a vault is logged with user ID -1.
                        if (vault != null)
                            loggedInUser = lc.Vault.CurrentLoggedInUserID;
                        logString = string.Format("Logic context : IsLoggedOnToVault : {0}, CurrentLoggedInUserID : {1}", lc.IsLoggedOnToVault, loggedInUser);
                    }
                    else if (data is MFilesAPI.ObjectVersion)
                    {
                        // this is not serialized due to causing a stack overflow while serializing object version
                        MFilesAPI.ObjectVersion ov = data as MFilesAPI.ObjectVersion;
                        System.Text.StringBuilder oSb = new System.Text.StringBuilder();

                        oSb.AppendFormat("    ObjID: {0}:{1}", ov.ObjVer.ID, Environment.NewLine);
                        oSb.AppendFormat("       checked out           : {0}{1}", ov.ObjectCheckedOut ? "true" : "false", Environment.NewLine);
                        oSb.AppendFormat("       checked out to this   : {0}{1}", ov.ObjectCheckedOutToThisUser ? "true" : "false", Environment.NewLine);
                        oSb.AppendFormat("       checked out to        : {0}{1}{1}", ov.CheckedOutTo, Environment.NewLine);
                        logString = oSb.ToString();
                    }
                    else if (data is BriviNor.Structs.Input.Authentication)
                    {
                        // this is not serialized due to causing a stack overflow while serializing object
                        BriviNor.Structs.Input.Authentication authenticationData = data as BriviNor.Structs.Input.Authentication;
                        System.Text.StringBuilder oSb = new System.Text.StringBuilder();
                        oSb.AppendFormat("  Authentication:");
                        oSb.AppendFormat("       type : {0}{1}", authenticationData.AuthenticationType, Environment.NewLine);
                        oSb.AppendFormat("       ExistingVaultSessionID: {0}{1}", authenticationData.ExistingVaultSessionID, Environment.NewLine);
                        oSb.AppendFormat("       VaultGuid: {0}{1}", authenticationData.VaultGuid, Environment.NewLine);                        
                    }
                    else if (data is string)
                    {
                        logString = data.ToString();
                    }
                    else if (data != null)
                    {
                        try
                        {
                            // Other objects are written as indented JSON with null properties left
                            // out. Objects that fail to serialize are logged as a placeholder
                            // naming their type.
                            logString = Newtonsoft.Json.JsonConvert.SerializeObject(data, Newtonsoft.Json.Formatting.Indented, settings);
                        }
                        catch
                        {
                            logString = String.Format("<Log><Failed to serialize object of type '{0}'>", data.GetType().Name);
                        }
                        
                        if (prefix != null)
                            logString = prefix + logString;
                    }
                    else
                    {
                        logString = "<Log><Incompatible data type for logging>";
                    }

                    if (string.IsNullOrEmpty(logString))
                    {
                        return;
                    }

                    // exclude strings that comes from web.config file appsettings
                    if (!string.IsNullOrEmpty(ExcludedStringsForWOPI))
                    {
                        string[] strigsToExclude = ExcludedStringsForWOPI.Split(',');
                        foreach (string strigToExclude in strigsToExclude)
                        {
                            if (logString.Contains(strigToExclude))
                            {
                                return;
                            }
                        }
                    }



                    // use hour granularity in file naming to not accidentally get GB's of data from a single log file
                    if (s_logFile == null)
                    {
                        // The file is named "WOPI-" plus the date and hour, the process ID and
                        // ".log". ReadWrite sharing lets other processes and readers open the same
                        // file.
                        s_logFile = new FileStream(appPath + System.DateTime.Now.ToString("WOPI-yyyy-MM-dd HH") + string.Format("-p{0}", CurrentProcess.Id.ToString()) + ".log", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);

                        // OpenOrCreate starts at position 0, so seeking to the end makes new
                        // entries append instead of overwrite.
                        s_logFile.Seek(s_logFile.Length, SeekOrigin.End);
                    }

                    int threadID = System.Threading.Thread.CurrentThread.ManagedThreadId;

                    // add date and time prefix and prepend with CRLF
                    // format thread ID with leading so that we can correlate thread specific log entries 
                    string szData = string.Format("T-{0}   {1} : {2}", threadID.ToString("D5"), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), logString);
                    szData = Environment.NewLine + szData;

                    // Avoid accidental re-printing of last output
                    if (szData == m_lastLogOutput)
                        return;

                    m_lastLogOutput = szData;

                    // Write into log file
                    byte[] szOut = new System.Text.UTF8Encoding(true).GetBytes(szData);
                    s_logFile.Write(szOut, 0, szOut.Length);
                    // Each entry is flushed right away, so it reaches the file even if the process
                    // ends soon after.
                    s_logFile.Flush();
                }
                catch (Exception e)
                {
                    // recursion safety!
                    if (allowRecursion)
                    {
                        allowRecursion = false;
                        log("log failed." + Environment.NewLine + e.StackTrace);
                        allowRecursion = true;
                    }
                }
            }
        }

        /// <summary>
        /// Construct diagnostics log output for Named value collection types (ports server values, headers, ..)
        /// </summary>
        /// <param name="collection"></param>
        public static string NamedValuesToString(NameValueCollection collection)
        {
            // Writes one "    key : value" line per key, with a blank line before and after. A key
            // with several values shows them joined by commas.
            System.Text.StringBuilder oSb = new System.Text.StringBuilder();
            oSb.AppendLine();
            foreach (string key in collection.AllKeys)
                oSb.AppendLine(string.Format("    {0} : {1}", key, collection[key]));
            oSb.AppendLine();

            return oSb.ToString();
        }

        public static string CollectionForLog(string header, IEnumerable<object> collection, int indent = 4)
        {
            StringBuilder sb = new StringBuilder();
            // With indent 4, the header is indented by 4 spaces and each item by 8.
            string indentation = new String(' ', indent);
            string indentation2 = new String(' ', 2 * indent);

            sb.AppendLine();
            sb.AppendLine(indentation + header);

            collection.ToList().ForEach(x =>
            {
                sb.AppendLine(String.Format("{0}{1}", indentation2, x));
            });

            return sb.ToString();
        }

        public static string DictionaryForLog(string header, IEnumerable<object> keys, IEnumerable<object> values)
        {
            StringBuilder sb = new StringBuilder();

            // Keys and values are paired by position, so the values sequence must have at least as
            // many items as the keys. A null key or value throws on ToString.
            object[] keysArray = keys.ToArray();
            object[] valuesArray = values.ToArray();

            sb.AppendLine(header);

            for (int x = 0; x < keysArray.Count(); x++)
                sb.AppendFormat("    '{0}' : '{1}'{2}", keysArray[x].ToString(), valuesArray[x].ToString(), Environment.NewLine);

            sb.AppendLine();
            return sb.ToString();
        }

        public static string WopiRequestTypeToHighlighedLogEntry(BriviNor.Structs.RequestType requestType)
        {
            StringBuilder sb = new StringBuilder();

            // Spells the request type in spaced capitals, so a value named "GetFile" becomes "G E
            // T F I L E " with a trailing space.
            requestType.ToString().ToUpper().ToList().ForEach(ch =>
            {
                sb.AppendFormat(String.Format("{0}{1}", ch, " "));
            });

            return sb.ToString();
        }

        /// <summary>
        /// Reads the whole content of the given file version into memory in 1 MiB blocks. It then
        /// resolves objFile again from the checked-out version's files, uploads the same bytes in 1
        /// MiB blocks, and commits them to that resolved file. The re-resolved file object is
        /// returned, and callers should use it instead of the one passed in.
        /// </summary>
        public static MFilesAPI.ObjectFile PrepareObjectFileForCoAuthoring(PRIVITOR.RestHandlers.ObjectHandler objectHandler, LogicContext logicContext, MFilesAPI.ObjectVersion checkedOutObjectVersion, MFilesAPI.ObjectFile objFile)
        {
            //VTA 26175 B mfiles snippet WOPI download file in blocks and upload

            log(String.Format("PrepareObjectFileForCoAuthoring > Begin download file in blocks: objFile.ID:{0}, objFile.Version: {1} ", objFile.ID, objFile.Version));

            // Download object in partitions
            MFilesAPI.FileDownloadSession downloadSession;
            downloadSession = logicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_Begin(objFile.ID, objFile.Version);

            log(String.Format("PrepareObjectFileForCoAuthoring > Download session created. Total file size: {0}", downloadSession.FileSize));

            int offset = 0;
            List<byte> listBufferCheckedInFile = new List<byte>();
            // Loops until the collected byte count reaches the size reported by the download
            // session. Offsets advance by the bytes actually received.
            while (listBufferCheckedInFile.Count < downloadSession.FileSize)
            {
                log(String.Format("PrepareObjectFileForCoAuthoring > ReadBlock offset: {0}, blocksize: {1}", offset, 1024 * 1024));

                // 1024 * 1024 is 1,048,576 bytes, the largest block requested per read.
                byte[] bufferPartialData = (byte[])logicContext.Vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(downloadSession.DownloadID, 1024 * 1024, (long)offset);

                if (bufferPartialData != null && bufferPartialData.Length > 0)
                {
                    listBufferCheckedInFile.AddRange(bufferPartialData);
                    offset += bufferPartialData.Length;
                }
            }

            log(String.Format("PrepareObjectFileForCoAuthoring > Finished download, listBufferCheckedInFile size: {0}", listBufferCheckedInFile.Count));

            // Get new ObjectFile from vault after check-in of new version
            objFile = objectHandler.Parser.GetFileFromFiles(checkedOutObjectVersion.Files, objFile.FileVer, checkedOutObjectVersion);

            // Start upload block
            int uploadId = logicContext.Vault.ObjectFileOperations.UploadFileBlockBegin();

            log(String.Format("PrepareObjectFileForCoAuthoring > UploadId: {0}", uploadId));

            offset = 0;
            // For a file of 2,500,000 bytes, blocks start at 0, 1,048,576 and 2,097,152, and the
            // last block is shortened to 402,848 bytes.
            while (offset < downloadSession.FileSize)
            {
                int blockSize = 1024 * 1024;
                if (offset + blockSize > listBufferCheckedInFile.Count)
                {
                    blockSize = listBufferCheckedInFile.Count - offset;
                }

                List<byte> block = listBufferCheckedInFile.GetRange(offset, blockSize);

                logicContext.Vault.ObjectFileOperations.UploadFileBlock(uploadId, downloadSession.FileSize, (long)offset, block.ToArray());

                // Advancing by the full block size ends the loop once the offset passes the file
                // size after the shortened last block.
                offset += 1024 * 1024;
            }

            log(String.Format("PrepareObjectFileForCoAuthoring > Commit upload > uploadID: {0}, objFile.ID: {1}, objFile.Version: {2}, logicalSize: {3}", uploadId, objFile.ID, objFile.Version, listBufferCheckedInFile.Count));

            // The commit uses the number of bytes actually downloaded as the logical size of the
            // uploaded content.
            logicContext.Vault.ObjectFileOperations.UploadFileCommit(uploadId, objFile.ID, objFile.Version, listBufferCheckedInFile.Count);

            //VTA 26175 E mfiles snippet WOPI download file in blocks and upload
            return objFile;
        }
    }
}
