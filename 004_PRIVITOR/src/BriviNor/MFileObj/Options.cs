/*
 * Reads web-application settings for the current site, mostly from registry keys under
 * HKEY_LOCAL_MACHINE and partly from web.config app settings. Each registry lookup searches the
 * site-specific key first and then the global key. It converts the first value found to the
 * requested type and otherwise falls back to a default value or a default-producing delegate. When
 * a LogicContext with a session is present, looked-up values are cached in one per-session
 * dictionary, and derived values are cached under "calculated_cache_" session keys, so later reads
 * in that session skip the registry. Dispose closes the opened registry keys.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Web;
using System.Web.Configuration;
using System.Reflection;
using PRIVITOR.Utils;
using BriviNor.Utils;

namespace MivaLia
{

    public class Options: IDisposable
    {
        #region Members and constructor

        /// <summary>
        /// Shared instance with no LogicContext, so it never uses session caching; its registry key
        /// list, once opened, stays in this one static object and is reused by every later caller,
        /// whatever site the request is for.
        /// </summary>
        public static Options Default { get { return defaultInstance; } }
        private static Options defaultInstance = new Options(null);

        /// <summary>
        /// Shared LogicContext.
        /// </summary>
        private LogicContext m_logicContext;

        /// <summary>
        /// This list is created on the first use of the GetRegistryKeys method.
        /// </summary>
        private List<RegKey> m_cachedRegKeys;

        /// <summary>
        /// Set only by AssociateVaultIDsAndGUIDs; GetVaultWithID checks it to load the vault map
        /// lazily on first use.
        /// </summary>
        private bool m_vaultIDsInitialized;

        /// <summary>
        /// Inverse of m_GUIDToVaultID; both maps are filled together, so they always hold the same
        /// pairs.
        /// </summary>
        private IDictionary<int, string> m_vaultIDToGuid = new Dictionary<int, string>();

        private IDictionary<string, int> m_GUIDToVaultID = new Dictionary<string, int>();

        /// <summary>
        /// ctx may be null, as for Default; then every session cache is bypassed and formulas and
        /// defaults are evaluated on each read.
        /// </summary>
        internal Options(LogicContext ctx)
        {
            this.m_logicContext = ctx;
        }

        #endregion Members and constructor

        #region Properties

        public string Server
        {
            // When this value is found in a registry key and a context exists, GetRegistryValue
            // also records that key's name in the session, which ServerInfoPath later returns.
            get { return this.GetRegistryValue<string>("Server", "");}
        }

        public String ProtocolSequence
        {
            get {return this.GetRegistryValue<string>("ProtocolSequence", "ncalrpc"); }
        }

        public String Endpoint
        {
            get
            { 
                // The app setting is read only when no registry key yields an Endpoint value,
                // because the delegate runs only as the fallback.
                return this.GetRegistryValue<string>("Endpoint",
                 () => WebConfigurationManager.AppSettings["MFServerLPCEndpoint"]); }
        }

        public string ServerInfoPath
        {
            get
            {
                // Returns the name of the registry key in which "Server" was found during this
                // session, or the global key name for the context's version if Server has not been
                // found yet.
                return GetRegistrykeyPath("Server",
                    Helper.GetGlobalKey(m_logicContext.MFilesVersion));
            }
        }


        public String ProductName
        {
            get
            {
                // Computed once per session and then served from the session under
                // calculated_cache_ProductName; ReleaseTitle and Version follow the same pattern.
                return this.GetCalculatedValue(
                    "ProductName",
                    () => WebConfigurationManager.AppSettings["MFProductName"]);

            }
        }

        public String ReleaseTitle
        {
            get
            {
                return this.GetCalculatedValue(
                    "ReleaseTitle",
                    () => WebConfigurationManager.AppSettings["MFReleaseTitle"]);

            }
        }

        public String Version
        {
            get
            {
                return this.GetCalculatedValue(
                    "Version",
                    () => WebConfigurationManager.AppSettings["MFVersion"]);

            }
        }

        public string PageTitleWithVersion
        {
            get
            {
                // Example: a title "Vault", product "P", release "R" and version "1.0" give "Vault
                // | P R (1.0)".
                if (IncludeVersionInPageTitle)
                {
                    return ApplicationTitle + " | " + this.ProductName + " " + this.ReleaseTitle + " (" + this.Version + ")";
                }
                else
                {
                    return ApplicationTitle;
                }
            }
        }

        public string PageTitleOnlyWithVersion
        {
            get
            {
                return this.ProductName + " " + this.ReleaseTitle + " (" + this.Version + ")";
            }
        }

        private bool isMobApp;
        public bool IsMobileApp
        {
            get
            {
                // The comparison ignores case, so "TRUE" gives true, while a missing or empty
                // setting, or any other text such as "1", gives false. The field only keeps the
                // last value read.
                isMobApp = string.IsNullOrEmpty(WebConfigurationManager.AppSettings["MobileApp"])
                                ? false
                                : string.Compare(WebConfigurationManager.AppSettings["MobileApp"], "true", true) == 0;
                return isMobApp;
            }
        }

        public bool IsAutoLoginEnabled
        {
            get { return this.GetRegistryValue<bool>("AutoLoginEnabled", false); }
        }

        public bool IsWindowsLoginAllowed
        {
            // Inverted, so a registry value ForceMFilesUserLogin of 1 or "true" disallows Windows
            // login; with no value, Windows login is allowed.
            get { return !this.GetRegistryValue<bool>("ForceMFilesUserLogin", false); }
        }

        public string ApplicationTitle {
            get
            {
                return GetPageTitle();
            }
        }

        public bool IncludeVersionInPageTitle
        {
            get { return !this.GetRegistryValue<bool>("IncludeVersionInPageTitle", true); }
        }

        public string AutoLoginUsername
        {
            get { return this.GetRegistryValue<string>("Username", ""); }
        }

        public bool AutoLoginWindowsUser
        {
            get { return this.GetRegistryValue<bool>("WindowsUser", false); }
        }

        public string AutoLoginDomain
        {
            get { return this.GetRegistryValue<string>("Domain", ""); }
        }

        public string AutoLoginVault
        {
            get { return this.GetRegistryValue<string>("Vault", ""); }
        }

        public bool CrossFrameDisabled
        {
            // With no registry value, cross-frame protection counts as on.
            get { return this.GetRegistryValue<bool>("PreventXFS", true); }
        }

        public string AllowCrossFrameSites
        {
            get { return this.GetRegistryValue<string>("AllowCrossFrameSites", string.Empty); }
        }

        public bool CrossSiteRequestsDisabled
        {
            get { return this.GetRegistryValue<bool>("PreventCSRF", false); }
        }

        public string AllowedCrossOrigin
        {
            get { return this.GetRegistryValue<string>("AllowedCrossOrigin", string.Empty); }
        }

        public string AllowedCrossOriginHeaders
        {
            get { return this.GetRegistryValue<string>("AllowedCrossOriginHeaders", string.Empty); }
        }

        public string AllowedCrossOriginMethods
        {
            get { return this.GetRegistryValue<string>("AllowedCrossOriginMethods", string.Empty); }
        }

        public string EnableCrossOriginAccess
        {
            // The default is the string "False", not a bool, so callers must parse the text.
            get { return this.GetRegistryValue<string>("EnableCrossOriginAccess", false.ToString()); }
        }

        public string AcceptedClientCertificateHeader
        {
            get { return this.GetRegistryValue<String>("AcceptedClientCertificateHeader", ""); }
        }

        public bool IsChangingPasswordAllowed
        {
            get
            {
                // The whole decision is cached in the session as
                // calculated_cache_IsPasswordChangeAllowed, so it is worked out once per session
                // unless SetSessionValueNull("IsPasswordChangeAllowed") clears it.
                return this.GetCalculatedValue(
                    "IsPasswordChangeAllowed",
                        () =>
                        {
                            if (m_logicContext == null)
                            {
                                return false;
                            }

                            //Show change password link according to the IIS registry value ShowChangePassword
                            if (!this.GetRegistryValue<bool>("ShowChangePassword", true))
                            {
                                return false;
                            }

                            //Just vault users can change the password
                            if (this.m_logicContext.Vault == null ||
                                this.m_logicContext.Vault.WithSessionInfo(s => s.AuthenticationType)
                                != MFilesAPI.MFAuthType.MFAuthTypeSpecificMFilesUser)
                            {
                                return false;
                            }

                            //Show change password link according to IIS (internal / external user 
                            bool internalUser = m_logicContext.Vault.WithSessionInfo(s => s.InternalUser);
                            // Only the flag matching the user's kind is consulted. For example, an
                            // internal user with AllowInternalUsersChangePassword set to 0 is
                            // refused even if external users are allowed; both flags default to
                            // allowed.
                            if ((!internalUser && this.GetRegistryValue<bool>("AllowExternalUsersChangePassword", true))
                                || (internalUser && this.GetRegistryValue<bool>("AllowInternalUsersChangePassword", true)))
                            {
                                return true;
                            }

                            return false;
                        });
            }
        }

        public int SessionTimeout
        {
            // T is inferred as int from the -1 default, which is returned when no value is set.
            get { return this.GetRegistryValue("SessionTimeout", -1); }
        }

        public bool Utf8FilenamesInContentDispositionEnabled
        {
            get { return this.GetRegistryValue<bool>("EnableUtf8InContentDispositionHeader", true); }
        }

        public int RestGCIntervalInSeconds
        {
            get { return this.GetRegistryValue<int>("RestGCIntervalInSeconds", -1); }
        }

        #endregion Properties

        #region Methods

        #region Multiple vault support

        /// <summary>
        /// Reads vaultid0, vaultid1, … and stops at the first missing or empty value, so with
        /// vaultid0 and vaultid2 present only ID 0 is mapped. Dictionary.Add throws
        /// ArgumentException on a GUID listed twice or on a second call, so this must run only once
        /// per instance.
        /// </summary>
        public void AssociateVaultIDsAndGUIDs()
        {
            int vaultID = 0;
            string keyName = "vaultid" + vaultID;
            string vaultGUID = GetRegistryValue<string>(keyName, "");
            while (vaultGUID.Length != 0)
            {
                m_vaultIDToGuid.Add(vaultID, vaultGUID);
                m_GUIDToVaultID.Add(vaultGUID, vaultID);
                vaultID++;
                keyName = "vaultid" + vaultID;
                vaultGUID = GetRegistryValue<string>(keyName, "");
            }

            m_vaultIDsInitialized = true;
        }

        public string GetVaultWithID(int vaultID)
        {
            if (!m_vaultIDsInitialized) AssociateVaultIDsAndGUIDs();
            // Unknown IDs give "" rather than null.
            if (m_vaultIDToGuid.ContainsKey(vaultID)) return m_vaultIDToGuid[vaultID];
            return "";
        }

        /// <summary>
        /// GetCalculatedValue treats a null session entry as absent, so this forces the value to be
        /// recomputed on the next read. Registry values cached under rk_cache_options are not
        /// affected, and the call does nothing without a context.
        /// </summary>
        public void SetSessionValueNull(string name)
        {
            if (m_logicContext != null)
            {
                m_logicContext.Session["calculated_cache_" + name] = null;
            }
        }

        public bool DisplayForgotPasswordLink(string requestUrl)
        {
            // The URL test only supplies the default when the registry has no usable value. Once
            // the result is cached in the session, later calls return it whatever requestUrl they
            // pass.
            return GetRegistryValue("DisplayForgotPasswordLink",
                () => { return requestUrl.Contains(".cloudvault.example"); });
        }
        #endregion Multiple vault support

        #region Helper methods

        /// <summary>
        /// This nested delegate hides System.Func&lt;T&gt; inside the class, so the type tests in
        /// GetRegistryValue test this delegate type closed over T.
        /// </summary>
        protected delegate T Func<T>();
        
        /// <summary>
        /// Gets the value stored in the session.
        /// If not found, calculates the value.
        /// </summary>
        /// <param name="name">Dictionary key under which the calculated value is stored in the session.</param>
        /// <param name="formula">Formula to use in calculating the value.</param>
        protected T GetCalculatedValue<T>(string name, Func<T> formula)
        {
            // Without a context nothing is cached and the formula runs on every call. With a
            // session, a formula that returns null is recomputed each time, since null counts as
            // not cached.
            if (m_logicContext == null)
            {
                return formula();
            }
            object value = m_logicContext.Session["calculated_cache_" + name];
            if (value == null)
            {
                value = formula();
                m_logicContext.Session.SaveCalculatedValue("calculated_cache_" + name, value);
            }

            return (T)value;
        }

        protected T GetRegistryValue<T>(string key, T defaultValue)
        {
            // Wraps a fixed default in a delegate so both overloads share one lookup path.
            return this.GetRegistryValue<T>(key, () => { return defaultValue; });
        }
        protected T GetRegistryValue<T>(string key, Func<T> defaultValue)
        {
            // Missing.Value marks "nothing found yet", which keeps it apart from any real value,
            // including a converted false or 0.
            object value = Missing.Value;
            ConcurrentDictionary<string, Object> options = null;
            if (m_logicContext != null)
            {
                if (m_logicContext.Session != null)
                    options = m_logicContext.Session["rk_cache_options"] as ConcurrentDictionary<string, Object>;
                // The cache is keyed by name only, so a given key must always be read with the
                // same T or the cast here fails.
                if (options != null && options.ContainsKey(key))
                    return (T)options[key];
                // With a context but no session, this new dictionary is used only locally and is
                // never stored.
                if (options == null)
                    options = new ConcurrentDictionary<string, Object>();
            }
            // The search ends at the first key holding a non-null value. If that value fails to
            // convert, the loop breaks and the default is used; lower-priority keys are not tried.
            foreach (var rk in GetRegistryKeys())
            {
                object val = rk.GetValue(key);
                if (val != null)
                {
                    if (key.ToLower() == "server" && m_logicContext != null)
                        m_logicContext.Session["rk_cache_" + key + "_path"] = rk.KeyName;
                    string sval = val.ToString();

                    if (defaultValue is Func<bool>)
                    {
                        bool bval = false;
                        int ival = 0;
                        // Booleans accept either bool text or an integer: "True" gives true, "5"
                        // gives true, "0" gives false, and "yes" falls back to the default. When
                        // bool.TryParse succeeds, ival stays 0, so bval alone decides.
                        if (!bool.TryParse(sval, out bval) && !int.TryParse(sval, out ival))
                        {
                            break;
                        }

                        value = bval || ival != 0;
                    }
                    else if (defaultValue is Func<int>)
                    {
                        int ival = 0;
                        if (!int.TryParse(sval, out ival))
                        {
                            break;
                        }

                        value = ival;
                    }
                    else if (defaultValue is Func<double>)
                    {
                        double dval = 0;
                        if (!double.TryParse(sval, out dval))
                        {
                            break;
                        }

                        value = dval;
                    }
                    else if (defaultValue is Func<string>)
                    {
                        value = sval;
                    }
                    else
                    {
                        // Reached only when a value is found for a T other than bool, int, double
                        // or string; if no value is found, the default is returned without an
                        // error.
                        throw new NotImplementedException(string.Format("Registry values of type '{0}' not implemented",
                                                                        defaultValue.GetType()));
                    }

                    break;
                }
            }

            if (value == Missing.Value)
            {
                // The default delegate runs only here, so costly or side-effecting fallbacks, such
                // as the web.config reads above, happen only when the registry has nothing usable.
                value = defaultValue();
            }

            if (m_logicContext != null && m_logicContext.Session != null)
            {
                // TryAdd keeps any entry that another request in the same session added first, and
                // defaults are cached too, so later reads skip the registry.
                options.TryAdd(key, value);
                m_logicContext.Session.StoreConstant("rk_cache_options", options);
            }

            return (T)value;
        }
        /// <summary>
        /// Returns all registry keys that the options should be searched from.
        /// The returned keys are in the proper priority order which mean that
        /// the first response value is the one which should be used.
        /// </summary>
        protected List<RegKey> GetRegistryKeys()
        {
            // The first call must happen while HttpContext.Current is set, because the key names
            // depend on the request's site and the application's version. The list is cached until
            // Dispose.
            if (m_cachedRegKeys == null)
            {
                var context = HttpContext.Current;
                m_cachedRegKeys = new List<RegKey>();

                //Site specific key has the highest priority
                string regKeyName = Helper.GetSiteSpecificKey(LogicContext.GetMFilesVersion(context.Application), context.Request);
                var regKey = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, regKeyName, RegistryHelper.RegSAM.Read);
                // Keys that cannot be opened are skipped, so the list holds zero to two keys; with
                // none, every lookup returns its default.
                if (regKey != null)
                {
                    m_cachedRegKeys.Add(regKey);
                }

                //Last search in global key
                regKeyName = Helper.GetGlobalKey(LogicContext.GetMFilesVersion(context.Application));
                regKey = RegistryHelper.OpenKey(RegistryHelper.HKEY_LOCAL_MACHINE, RegistryHelper.enumRegistryAccessFlags.eregaccessSystemNative, regKeyName, RegistryHelper.RegSAM.Read);
                if (regKey != null)
                {
                    m_cachedRegKeys.Add(regKey);
                }
            }

            return m_cachedRegKeys;
        }


        private string GetRegistrykeyPath(string Key, String DefaultValue)
        {
            if (this.m_logicContext == null)
                return DefaultValue;
            // Convert.ToString gives "" for a missing session entry, which makes the next check
            // fall back to DefaultValue.
            string path = System.Convert.ToString(m_logicContext.Session["rk_cache_" + Key + "_path"]);

            if (path.Length == 0)
                path = DefaultValue;

            return path;
        }

        /// <summary>
        /// Returns page title got from registry value and defaults to "Document Vault Web".
        /// </summary>
        private string GetPageTitle()
        {
            const string defaultWebPageTitle = "Document Vault Web";
            var result = GetRegistryValue<string>("WebPageTitle", "");

            // An empty registry value counts as unset, the same as a missing one.
            return string.IsNullOrEmpty(result) ? defaultWebPageTitle : result;
        }

        #endregion Helper methods

        #region Dispose

        /// <summary>
        /// Closes every opened key and drops the list, so a later registry read reopens the keys
        /// through GetRegistryKeys.
        /// </summary>
        public void Dispose()
        {
            if (m_cachedRegKeys != null)
            {
                foreach (RegKey key in m_cachedRegKeys)
                {
                    key.Close();
                }

                m_cachedRegKeys = null;
            }
        }

        #endregion Dispose
        #endregion Methods
    }
}
