/*
 * Serves the REST endpoints for a web client's M-Files session: logging in and out, choosing a
 * vault, listing vaults, reading session and server details, exchanging keys and tokens, and
 * storing small UI settings. Most endpoints read or change the shared per-request LogicContext,
 * and cookie and token work goes through HttpContext. LogIn(Authentication) authenticates against
 * the server, keeps only the vaults that FilterAccessableVaults accepts, and then writes or clears
 * the remember-me cookie through saveLoginCookies. Vault-level endpoints use LogicContext.Vault,
 * which LogIn(Vault) sets. Server-level endpoints open their own MFilesServerApplicationClass with
 * the configured server, endpoint and protocol sequence, so they do not need a logged-in user.
 */
using MFilesAPI;
using System;
using System.Collections;
using System.Collections.Generic;
using BriviNor.Structs;
using BriviNor.Structs.Input;
using BriviNor.Utils;
using System.Runtime.InteropServices;
using BriviNor.Registry;
using PRIVITOR.Utils;
using System.Linq;
using Newtonsoft.Json.Linq;
using MivaLia;
using PRIVITOR.RestFilters;
using System.Web;
using System.Web.Compilation;
using System.IO;
using System.Reflection;
using BriviNor.Exceptions;
using Vault = BriviNor.Structs.Vault;
using SessionInfo = BriviNor.Structs.SessionInfo;
using ServerVaultCapabilities = BriviNor.Structs.ServerVaultCapabilities;

namespace PRIVITOR.RestHandlers
{
    /// <summary>
    /// Each public method is bound to a route and HTTP verb by its RestMethod attributes, and
    /// MethodSecurity sets the login level it needs; several methods carry two routes for the same
    /// action.
    /// </summary>
    public class SessionHandler : RestHandler
    {
        /// <summary>
        /// Cookie names; removeLoginCookies expires all four when the browser sends them, but
        /// saveLoginCookies writes only AUTHENTICATIONCOOKIE.
        /// </summary>
        private const string USERNAMECOOKIE = "gartano-username";
        private const string PASSWORDCOOKIE = "gartano-password";
        private const string ISENCRYPTCOOKIE = "isEncrypted";
        private const string AUTHENTICATIONCOOKIE = "gartano-remembermeToken";

        /// <summary>
        /// Full logout: the mobile-site flag goes back to null, so CanUseMobileSite reports "unset"
        /// until it is chosen again. The context logs out, the CSRF token is cleared, and cookies
        /// and cached plugin entries are removed.
        /// </summary>
        [RestMethod("/sessionws", Method = "DELETE", RequiresWriteLock = true)]
        [RestMethod("/session", Method = "DELETE", RequiresWriteLock = true)]
        public PrimitiveType<bool> LogOut()
        {
            LogicContext.CanUseMobileSite = null;
            LogicContext.LogOut(true);
            Helper.ClearCSRFToken_AntiForgeToken();
            removeLoginCookies();
            return true;
        }

        /// <summary>
        /// Drops the session's cached items; LogIn(Vault) does the same after switching vaults.
        /// </summary>
        [RestMethod("/session/clearCache", Method = "PUT", RequiresWriteLock = true)]
        [MethodSecurity(MethodSecurity.Vault)]
        public void ClearItemsInCache()
        {
            LogicContext.SessionMaintainer.ClearItems();
        }

        /// <summary>
        /// Lighter than LogOut: it only logs out the context, leaving cookies, the CSRF token and
        /// the mobile-site flag as they are.
        /// </summary>
        [RestMethod("/session/logoutimmediatly", Method = "DELETE", RequiresWriteLock = true)]
        [MethodSecurity(MethodSecurity.None)]
        public PrimitiveType<bool> LogoutImmediatly()
        {
            LogicContext.LogOut(true);
            return true;
        }

        [RestMethod("/server/capabilities", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public ServerVaultCapabilities GetServerCapabilities()
        {
            // Connects as the Windows account running the web process rather than as the web user,
            // which is why this endpoint works with MethodSecurity.None; Type.Missing fills the
            // optional COM arguments.
            var serverApplication = new MFilesServerApplicationClass();
            serverApplication.Connect(MFAuthType.MFAuthTypeLoggedOnWindowsUser
                , Type.Missing
                , Type.Missing
                , Type.Missing
                , LogicContext.Options.ProtocolSequence
                , LogicContext.Options.Server
                , LogicContext.Options.Endpoint
                , ""
                , true
                );
            return new ServerVaultCapabilities(serverApplication.LoginAccountOperations.GetServerCapabilities());
        }

        [RestMethod("/session", Method = "PUT", RequiresWriteLock = true)]
        [MethodSecurity(MethodSecurity.None)]
        public Vault[] LogIn(Authentication body)
        {
            // Auto-login: if the posted username equals the system-level username, auto-login is
            // enabled, and the posted password is exactly the stored encrypted string, that string
            // is decrypted and used as the real password. For example, a stored value "abc" posted
            // back as "abc" becomes Decrypt("abc"). A null posted password fails pw.Equals first,
            // so its Length is never read.
            Settings settings = new Settings();
            string pw = settings.SystemLevel.EncryptedPassword;
            string username = settings.SystemLevel.UserName;
            Options options = new Options(LogicContext);
            if (username.Equals(body.Username) && options.IsAutoLoginEnabled && pw.Equals(body.Password) && body.Password.Length > 0)
            {
                body.Password = Security.Decrypt(pw);
            }
            LogicContext.LogIn(body);

            // After authentication, the vaults visible on the connection are parsed and filtered;
            // an empty result is treated as failed authentication, so no cookie or session token
            // is issued in that case.
            var vaultsOnServer = LogicContext.Connection.Vaults;
            var vaultsFromLogicContext = Vault.parseCollection(vaultsOnServer, LogicContext);

            var filteredVaults = FilterAccessableVaults(vaultsFromLogicContext);
            if (filteredVaults.Count == 0)
            {
                throw new AuthenticationFailedException();
            }
            // The remember-me cookie is written before the application session tokens are set, and
            // both happen only after at least one vault passed the filter.
            saveLoginCookies();
            Helper.SetApplicationSessionTokens();
            return filteredVaults.ToArray();
        }

        /// <summary>
        /// Reports plugin-based authentication as true or false; any exception becomes false and
        /// its details are discarded.
        /// </summary>
        [RestMethod("/server/authorize", Method = "POST")]
        [MethodSecurity(MethodSecurity.None)]
        public bool GetAuthorizeStatusByToken(Authentication body)
        {
            try
            {
                LogicContext.LoginByPluginAuthentication(body, true);
                return true;
            }
            catch
            {
                return false;
            }
        }


        [RestMethod("/session/getonlinevaults", Method = "GET")]
        [MethodSecurity(MethodSecurity.Application)]
        public Vault[] GetOnlineVaults()
        {
            // Online vaults pass through the same access filter as at login, so the result is
            // sorted and may be shorter than the server list.
            var vaultList = Vault.parseCollection(LogicContext.MFilesApplication.GetOnlineVaults());
            return FilterAccessableVaults(vaultList).ToArray();
        }

        [RestMethod("/session/vault")]
        [MethodSecurity(MethodSecurity.Application)]
        public Vault GetVault()
        {
            // Returns null instead of failing when no vault is open.
            return LogicContext.IsLoggedOnToVault ? new Vault(LogicContext.Vault) : null;
        }

        [RestMethod("/session/vault", Method = "PUT", RequiresWriteLock = true)]
        [MethodSecurity(MethodSecurity.Application)]
        public Vault LogIn(Vault vault)
        {
            // With no GUID, the vault is found by a case-insensitive name match, so "Sales" finds
            // "sales". If nothing matches, FirstOrDefault yields null and that null goes to
            // LogInToVault.
            var guid = vault.GUID;
            if (String.IsNullOrEmpty(guid))
                guid = LogicContext.MFilesApplication.GetOnlineVaults().Cast<VaultOnServer>().Where(v => v.Name.ToLowerInvariant() == vault.Name.ToLowerInvariant()).Select(v => v.GUID).FirstOrDefault();

            LogicContext.LogInToVault(guid);

            // View settings and cached items belong to the previous vault, so both are cleared
            // after the switch; the result is then read back through GetVault.
            LogicContext.Session["ViewSettings"] = null;

            LogicContext.SessionMaintainer.ClearItems();

            return GetVault();
        }

        /// <summary>
        /// Checks credentials by opening the vault as the given user and logging straight out
        /// again. Any login error reaches the caller, so true means the login worked.
        /// </summary>
        [RestMethod("/session/checkVaultAccess", Method = "PUT")]
        public PrimitiveType<bool> CheckVaultAccess(Authentication auth)
        {
            var vaultGuid = auth.VaultGuid;
            var dataAuthType = auth.GetMFAuthType();

            try
            {
                var vault = LogicContext.MFilesApplication.LogInAsUserToVaultEx(vaultGuid, null, dataAuthType, auth.Username, auth.Password, auth.Domain, "");
                vault.LogOutSilent();
            }
            catch
            {
                throw;
            }

            return true;
        }

        [RestMethod("/session/(:guid)/vault", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public PrimitiveType<bool> IsLoggedInToVault(string guid)
        {
            var loggedIn = false;
            // The && short-circuit keeps LogicContext.Vault from being read when no vault is open.
            // CompareGUIDs does the GUID comparison.
            if (LogicContext.IsLoggedOnToVault && LogicContext.Vault.GetGUID().CompareGUIDs(guid))
            {
                loggedIn = true;
            }

            return loggedIn;
        }

        [RestMethod("/session/application", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public PrimitiveType<bool> IsLoggedInToApplication()
        {
            // Also answers false when there is no LogicContext at all.
            return null != LogicContext ? LogicContext.IsLoggedOnToApplication : false;
        }

        [RestMethod("/session/setusemobilesite", Method = "PUT", RequiresWriteLock = true)]
        [MethodSecurity(MethodSecurity.None)]
        public void ActivateMobileSiteUsage(string useMobileUsage)
        {
            // Convert.ToBoolean accepts "true" or "false" in any case and turns null into false;
            // any other text throws FormatException.
            LogicContext.CanUseMobileSite = Convert.ToBoolean(useMobileUsage);
        }

        [RestMethod("/session/canusemobilesite")]
        [MethodSecurity(MethodSecurity.None)]
        public PrimitiveType<bool> CanUseMobileSite()
        {
            // Three states: null means no choice has been made, for example right after LogOut.
            var canUseMobileSite = LogicContext.CanUseMobileSite;
            if (!canUseMobileSite.HasValue)
                return null;
            return canUseMobileSite.Value;
        }

        [RestMethod("/session/userid")]
        public PrimitiveType<int> UserID()
        {
            // These session getters all read LogicContext.Vault and so expect a vault to be open.
            return LogicContext.Vault.CurrentLoggedInUserID;
        }

        [RestMethod("/session/canforceundocheckout")]
        public PrimitiveType<bool> CanForceUndoCheckout()
        {
            return LogicContext.Vault.WithSessionInfo(x => x.CanForceUndoCheckout);
        }

        [RestMethod("/session/vaultguid")]
        public PrimitiveType<string> VaultGUID()
        {
            return LogicContext.Vault.GetGUID();
        }

        [RestMethod("/session/username")]
        public string UserName()
        {
            // The display name comes from the built-in Users value list, looked up by the current
            // user's ID.
            int userID = LogicContext.Vault.CurrentLoggedInUserID;
            return LogicContext.Vault.ValueListItemOperations.GetValueListItemByID((int)MFBuiltInValueList.MFBuiltInValueListUsers, userID).Name;
        }

        [RestMethod("/session/onlinevaults")]
        [MethodSecurity(MethodSecurity.Application)]
        public List<Vault> OnlineVaultList()
        {
            // Unlike the filtered listings, this returns every online vault, sorted but with no
            // access check.
            var vaultList = Vault.parseCollection(LogicContext.MFilesApplication.GetOnlineVaults());
            vaultList.Sort();
            return vaultList;
        }

        /// <summary>
        /// When the system-level CheckVaultAccess setting is on, each vault that
        /// Settings.IsVaultAccessible allows is probed by opening it on the current connection, and
        /// it is kept only if that succeeds. Failed probes are dropped without error unless the
        /// inner error code is "2057", which is rethrown. With the setting off, the caller's own
        /// list is returned and then sorted in place.
        /// </summary>
        private List<Vault> FilterAccessableVaults(List<Vault> vaults)
        {
            List<Vault> vaultList = new List<Vault>();

            Settings settings = new Settings();
            StructureHandler structureHandler = new StructureHandler();
            structureHandler.HttpContext = HttpContext;
            structureHandler.LogicContext = LogicContext;
            if (settings.SystemLevel.CheckVaultAccess)
            {
                foreach (Vault vault in vaults)
                {
                    if (Settings.IsVaultAccessible(LogicContext, vault.GUID))
                    {
                        try
                        {
                            MFilesAPI.Vault theVault = null;
                            var doLogoff = false;
                            // If the vault is already the session's logged-in vault (GUIDs
                            // compared case-insensitively), that vault is reused. Only vaults
                            // opened here for the probe are logged out afterwards, so the user's
                            // active vault stays open.
                            if (LogicContext.Vault == null || !LogicContext.Vault.LoggedIn || !string.Equals(LogicContext.Vault.GetGUID(), vault.GUID, StringComparison.InvariantCultureIgnoreCase))
                            {
                                theVault = LogicContext.Connection.GetVault(vault.GUID);
                                doLogoff = true;
                            }
                            else
                            {
                                theVault = LogicContext.Vault;
                            }
                            if (doLogoff) theVault.LogOutSilent();
                            vaultList.Add(vault);
                        }
                        catch (Exception e)
                        {
                            RESTError error = new RESTError(null, null, e);
                            if (error.Exception != null && error.Exception.InnerException != null)
                            {
                                if (error.Exception.InnerException.ErrorCode == "2057")
                                {
                                    throw e;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                vaultList = vaults;
            }
            // Sorting uses Vault's own ordering; an empty list is returned as it is.
            if (vaultList != null && vaultList.Count > 0)
                vaultList.Sort();
            return vaultList;
        }

        [RestMethod("/session/vaults")]
        [MethodSecurity(MethodSecurity.Application)]
        public List<Vault> VaultList()
        {
            // Same filtered listing as GetOnlineVaults, with one special case: when the M-Files
            // error code taken from the message is 27, the context is logged out and the client
            // gets a TimeoutException. Other errors are rethrown.
            List<Vault> returnList = new List<Vault>();
            try
            {
                var vaults = Vault.parseCollection(LogicContext.MFilesApplication.GetOnlineVaults());
                returnList = FilterAccessableVaults(vaults);
            }
            catch (Exception e)
            {
                if (Utils.ErrorHelper.ExtractMFilesErrorCode(e.Message) == 27u)//Session log-out
                {
                    LogicContext.LogOut(true);
                    throw new TimeoutException();
                }
                else
                {
                    throw e;
                }
            }
            return returnList;
        }

        [RestMethod("/session/fullcontrolvaults")]
        [MethodSecurity(MethodSecurity.Application)]
        public List<Vault> FullControlVaultList()
        {
            // Builds on VaultList, so it inherits the access filter and the timeout handling
            // before the full-control check.
            List<Vault> vaultList = VaultList();

            return FilterFullControlVaults(vaultList);
        }

        /// <summary>
        /// Keeps only vaults where the current user has full control, checking each vault
        /// separately, and sorts the result.
        /// </summary>
        private List<Vault> FilterFullControlVaults(List<Vault> vaults)
        {
            List<Vault> vaultList = new List<Vault>();
            foreach (Vault vault in vaults)
            {
                if (HasFullControlInVault(vault.GUID))
                {
                    vaultList.Add(vault);
                }
            }

            if (vaultList != null && vaultList.Count > 0)
                vaultList.Sort();
            return vaultList;
        }

        /// <summary>
        /// Any failure to open the vault or read the user account counts as "no full control":
        /// roles fall back to 0. The bit test works on combined roles, so an account that holds
        /// full control plus other roles still passes.
        /// </summary>
        private bool HasFullControlInVault(string vaultGUID)
        {
            MFilesAPI.Vault vault;
            try
            {
                vault = LogicContext.Connection.GetVault(vaultGUID);
            }
            catch
            {
                vault = null;
            }
            if (null != vault)
            {
                MFUserAccountVaultRole vaultRoles;
                try
                {
                    vaultRoles = vault.UserOperations.GetUserAccount(SessionInfoExtensions.GetUserID(vault)).VaultRoles;
                }
                catch
                {
                    vaultRoles = 0;
                }
                if ((vaultRoles & MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl) == MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl)
                {
                    return true;
                }
            }

            return false;
        }

        [RestMethod("/session/computername")]
        public PrimitiveType<string> ComputerName()
        {
            // The computer name is read from the vault's session info, not from the connection.
            return LogicContext.Vault.WithSessionInfo(x => x.LocalComputerName);
        }

        [RestMethod("/session/computername", Method = "PUT", RequiresWriteLock = true)]
        public PrimitiveType<string> SetComputerName(string name)
        {
            // Sets the name on the connection and then reads it back through the vault session, so
            // the reply shows the value the session reports.
            LogicContext.Connection.SetComputerName(name);
            return LogicContext.Vault.WithSessionInfo(x => x.LocalComputerName);
        }

        [RestMethod("/session/password", Method = "PUT")]
        [MethodSecurity(MethodSecurity.Application)]
        public void ChangePassword(PasswordChange pw)
        {
            // Only allowed when the options permit password changes; otherwise the exception
            // carries a localized resource string.
            if (LogicContext.Options.IsChangingPasswordAllowed)
            {
                LogicContext.Vault.ChangePassword(pw.OldPassword, pw.NewPassword);
            }
            else
            {
                throw new Exception(Helper.LoadResourceString(0, 0x6714, true));
            }
        }

        [RestMethod("/session/resetpasswordrequest", Method = "POST")]
        [MethodSecurity(MethodSecurity.None)]
        public void ResetPassword(ResetPasswordRequest resetPasswordRequest)
        {
            string hostURL = Helper.GetCurrentUrl();
            if (LogicContext.Options.DisplayForgotPasswordLink(hostURL))
            {
                var serverApplication = new MFilesServerApplicationClass();
                serverApplication.Connect(MFAuthType.MFAuthTypeLoggedOnWindowsUser
                    , Type.Missing
                    , Type.Missing
                    , Type.Missing
                    , LogicContext.Options.ProtocolSequence
                    , LogicContext.Options.Server
                    , LogicContext.Options.Endpoint
                    , ""
                    , true
                );
                ///The URI where the web-part is located. Must be kept in sync with the web-part.
                string passwordResetRequestURL = hostURL + "ResetPassword.aspx";
                serverApplication.LoginAccountOperations.CreatePasswordResetRequestEx(
                    resetPasswordRequest.UserName,
                    resetPasswordRequest.EmailAddress,
                    passwordResetRequestURL,
                    true,
                    "");
            }
            else
            {
                throw new Exception(Helper.LoadResourceString(0, 0x6714, true));
            }
        }

        /// <summary>
        /// Older XML form of the server's public key; GetPublicKey returns the same key as a
        /// structured object.
        /// </summary>
        [RestMethod("/session/publickey", Deprecated = true)]
        [MethodSecurity(MethodSecurity.None)]
        public PrimitiveType<string> PublicKey()
        {
            return RSAKeyManager.AccessKeyManager(LogicContext.Application).GetPublicKeyAsXML();
        }

        [RestMethod("/server/publickey")]
        [MethodSecurity(MethodSecurity.None)]
        public PublicKey GetPublicKey()
        {
            return RSAKeyManager.AccessKeyManager(LogicContext.Application).GetPublicKey();
        }

        /// <summary>
        /// The client sends a MAC key encrypted with the server's RSA public key. Without an open
        /// vault, the value is echoed back and nothing is stored. Otherwise it is decrypted and
        /// stored as the file-transfer MAC key, and the encrypted input is returned either way.
        /// </summary>
        [RestMethod("/session/filetransfermackey", Method = "PUT", RequiresWriteLock = true)]
        [RestMethod("/session/mackey", Method = "PUT", RequiresWriteLock = true)]
        public PrimitiveType<string> FileTransferKey(string encryptedKey)
        {
            if (!LogicContext.IsLoggedOnToVault)
            {
                return encryptedKey;
            }
            byte[] unencryptedMACKey = RSAKeyManager.AccessKeyManager(LogicContext.Application).Decrypt(encryptedKey, false);
            LogicContext.SetFileTransferMACKey(unencryptedMACKey);
            return encryptedKey;
        }

        [RestMethod("/session/sessioninfo")]
        public SessionInfo SessionInfo()
        {
            // Starts from the vault's session info and adds license, destroy-rights, full-control,
            // admin and full-name details. The full-control and login-account lookups are
            // best-effort: if either throws, those fields keep their defaults.
            var vaultSession = LogicContext.Vault.SessionInfo;
            var session = new SessionInfo(vaultSession);

            session.isReadOnlyLicense = LogicContext.Vault.ReadOnlyAccess;
            session.CanDestroyObjects = vaultSession.CheckVaultAccess(MFVaultAccess.MFVaultAccessDestroyObjects);
            try
            {
                var userAccount = LogicContext.Vault.UserOperations.GetUserAccount(session.UserID);
                if ((userAccount.VaultRoles & MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl) == MFUserAccountVaultRole.MFUserAccountVaultRoleFullControl)
                {
                    session.HasFullControlOfVault = true;
                }
            }
            catch { }

            try
            {
                var loginAccount = LogicContext.MFilesApplication.LoginAccountOperations.GetLoginAccount(vaultSession.AccountName);
                session.IsAdminUser = (loginAccount.ServerRoles & MFLoginServerRole.MFLoginServerRoleSystemAdministrator) == MFLoginServerRole.MFLoginServerRoleSystemAdministrator;
                session.FullName = loginAccount.FullName;
            }
            catch { }          

            // The COM session object is released once all fields are copied, so vaultSession must
            // not be used after this line.
            if (Marshal.IsComObject(vaultSession)) Marshal.ReleaseComObject(vaultSession);

            return session;
        }

        [RestMethod("/session/serverconnectionstatus", Method = "GET")]
        [RestMethod("/server/status", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public StatusResponse IsServerConnectionPossible()
        {
            // Same connection test as GetServerStatus, except that a failure here also sets HTTP
            // status 503 on the response.
            try
            {
                var mfilesApp = new MFilesServerApplicationClass();
                mfilesApp.TestConnectionToServer(LogicContext.Options.Server,
                    LogicContext.Options.Endpoint,
                    LogicContext.Options.ProtocolSequence);
                return new StatusResponse(true, "Test connection to server succeeded.");
            }
            catch (Exception e)
            {
                HttpContext.Response.StatusCode = 503; // HTTP 503 Service unavailable is recommended.
                return new StatusResponse(false, e.Message);
            }
        }

        [RestMethod("/session/sitepath")]
        public PrimitiveType<string> SitePath()
        {
            var request = HttpContext.Request;
            var hostname = Helper.GetCurrentHost(HttpContext);
            int port = request.Url.Port;
            string portPath = port == 80 ? "" : ":" + port;
            string appPath = request.ApplicationPath;
            return (Helper.PathAppendSlash(request.Url.Scheme + "://" + hostname + portPath + appPath));
        }

        [RestMethod("/session", Method = "GET")]
        public SessionInfo GetSessionInfo()
        {
            // Alias route returning the same data as SessionInfo.
            return SessionInfo();
        }

        [RestMethod("/session/status", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public StatusResponse GetServerStatus()
        {
            // Reports failure in the body only; the HTTP status code is not changed, unlike
            // IsServerConnectionPossible.
            try
            {
                var mfilesApp = new MFilesServerApplicationClass();
                mfilesApp.TestConnectionToServer(LogicContext.Options.Server,
                    LogicContext.Options.Endpoint,
                    LogicContext.Options.ProtocolSequence);
                return new StatusResponse(true, "Test connection to server succeeded.");
            }
            catch (Exception e)
            {
                return new StatusResponse(false, e.Message);
            }
        }

        [RestMethod("/server/vaults", Method = "GET")]
        [MethodSecurity(MethodSecurity.Application)]
        public Vault[] GetVaults()
        {
            // online=true returns the access-filtered, sorted list; otherwise every online vault
            // comes back unfiltered and in server order.
            if (Parser.ParseBoolean(GetParameter("online", "false"), "online"))
                return GetOnlineVaults();

            return Vault.parseCollection(LogicContext.MFilesApplication.GetOnlineVaults()).ToArray();
        }

        [RestMethod("/session/authenticationtoken", Method = "GET")]
        [MethodSecurity(MethodSecurity.Application)]
        public PrimitiveType<string> GetAuthenticationToken()
        {
            // The current authentication token comes before the stored one; an empty string means
            // there is neither.
            if (LogicContext.CurrentAuthenticationToken != null)
                return LogicContext.CurrentAuthenticationToken.Encode();
            else if (LogicContext.AuthenticationToken != null)
                return LogicContext.AuthenticationToken.Encode();
            else
                return string.Empty;
        }

        [RestMethod("/server/authenticationtokens", Method = "POST")]
        [MethodSecurity(MethodSecurity.None)]
        public PrimitiveType<string> GetAuthenticationToken(Authentication auth)
        {
            // Encodes the posted credentials into a token string without logging in with them.
            return auth.Encode();
        }

        [RestMethod("/session/tempauthenticationtokens", Method = "POST")]
        [MethodSecurity(MethodSecurity.Application)]
        public PrimitiveType<string> GetTempAuthenticationToken(string authTokenData)
        {
            // The returned token is a key into application state. Without the one-time header, it
            // maps directly to authTokenData. With "X-One-Time-Token: true", it maps to JSON
            // holding a second token and the sessionID, the entry is queued for cleanup with 300
            // as the delay, and the second token maps to authTokenData. In that branch
            // authTokenData must be JSON, or JObject.Parse throws.
            string authToken = Security.GetSecureToken();

            string oneTimeAccessTokenHader = Helper.GetRequestHeaderValue(HttpContext.Request.Headers, "X-One-Time-Token");
            if (oneTimeAccessTokenHader != null && oneTimeAccessTokenHader == "true")
            {
                var actualAuthToken = Security.GetSecureToken();
                var accessTokenKey = authToken;
                var accessTokenValueStored = new JObject();
                accessTokenValueStored["token"] = actualAuthToken;
                accessTokenValueStored["sessionID"] = (string)JObject.Parse(authTokenData)["sessionID"];

                HttpContext.Application.Add(accessTokenKey, accessTokenValueStored.ToString());
                Helper.log(string.Format("SessionHandler > GetTempAuthenticationToken : oneTimeAccessToken:'{0}' =>: '{1}'", accessTokenKey.ToPartiallyMasked(), accessTokenValueStored.ToString().ToPartiallyMasked()));
                AppStateDataCleaner.EnqueCleanup(accessTokenKey, 300);
                HttpContext.Application.Add(actualAuthToken, authTokenData);
                Helper.log(string.Format("SessionHandler > GetTempAuthenticationToken : actual authToken: '{0}'", actualAuthToken.ToPartiallyMasked()));
            }
            else
            {
                HttpContext.Application.Add(authToken, authTokenData);
            }

            // Both branches also flag the outer token in the user's ASP.NET session.
            System.Web.HttpContext.Current.Session.Add(authToken, true);
            Helper.log(string.Format("SessionHandler > GetTempAuthenticationToken : authToken: '{0}'", authToken.ToPartiallyMasked()));
            return authToken;
        }

        [RestMethod("/server/authenticationprotocols", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public PluginInfoConfiguration[] GetAuthenticationPlugins()
        {
            var interfaces = new List<PluginInfoConfiguration>();
            // The vault GUID is lowercased before lookup; when it is left out, an empty string is
            // passed to the plugin collection.
            var vaultGuid = GetParameter("vault", "").ToLower();
            var pluginInstances = BriviNor.Context.PluginCollection.Acquire(LogicContext, vaultGuid);
            var pluginInfos = pluginInstances.Values;

            // Returns one configuration entry per plugin instance found for that vault.
            foreach (var instance in pluginInfos)
            {
                PluginInfoConfiguration config = new PluginInfoConfiguration(instance.PluginInfo);
                interfaces.Add(config);
            }

            return interfaces.ToArray();
        }

        [RestMethod("/server/vaults/(:guid)/status", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public StatusResponse TestVaultAvailability(string guid)
        {
            // A malformed GUID throws FormatException. Format "B" adds braces, so "1b2c…" becomes
            // "{1b2c…}". onlinecheck must be "true" or "false" in any case, or Boolean.Parse
            // throws.
            Guid vaultGuid = Guid.Parse(guid);
            string vaultGuidString = vaultGuid.ToString("B");
            bool onlineCheck = Boolean.Parse(GetParameter("onlinecheck", "false"));

            var mfilesApp = new MFilesServerApplicationClass();
            // An unavailable vault shows up as an exception from this call; the method only ever
            // returns a success response.
            mfilesApp.TestVaultAvailability(
                vaultGuidString,
                onlineCheck,
                LogicContext.Options.Server,
                LogicContext.Options.Endpoint,
                LogicContext.Options.ProtocolSequence);

            return new StatusResponse(true, "Vault availability test succeeded in vault " + vaultGuidString);
        }

        [RestMethod("/server/version", Method = "GET")]
        [MethodSecurity(MethodSecurity.None)]
        public PrimitiveType<string> GetApiVersion()
        {
            var mfilesApp = new MFilesServerApplicationClass();
            return mfilesApp.GetAPIVersion().Display;
        }

        [RestMethod("/session/templates/(id)/recent")]
        public List<ObjectTemplateSelectorItem> GetRecentlyUsedTemplates(string objectTypeParam)
        {
            // The path segment must parse as an integer object type; the label is used in the
            // parse error.
            int objectType = Parser.ParseInteger(objectTypeParam, "Object type");

            TemplateDialogState state = new TemplateDialogState(LogicContext);
            return state.GetRecentTemplates(objectType);
        }

        [RestMethod("/session/templates/(id)/default")]
        public Dictionary<int, int> GetDefaultTemplates(string objectTypeParam)
        {
            int objectType = Parser.ParseInteger(objectTypeParam, "Object type");

            TemplateDialogState state = new TemplateDialogState(LogicContext);
            return state.GetDefaultTemplates(objectType);
        }

        [RestMethod("/session/uidata/(:key)", Method = "PUT")]
        public void StoreUIData(string key, bool state)
        {
            // Metadata-card UI flags are stored per key through UIDataForMetadatacard; GetUIData
            // reads the same store.
            UIDataForMetadatacard uiDataForMetadatacard = new UIDataForMetadatacard(LogicContext);
            uiDataForMetadatacard.WriteUIData(key, state);
        }

        [RestMethod("/session/uidata/(:key)", Method = "GET")]
        public object GetUIData(string key)
        {
            UIDataForMetadatacard uiDataForMetadatacard = new UIDataForMetadatacard(LogicContext);
            return uiDataForMetadatacard.GetUIData(key);
        }

        [RestMethod("/vaults/(:guid)/annotationConfiguration", Method = "GET")]
        public AnnotationConfiguration GetAnnotationConfiguration(string guid)
        {
            // Works only for the vault currently open in the session and matching the GUID; any
            // other GUID throws.
            MFilesAPI.Vault returnedVault = LogicContext.Vault;
            AnnotationConfiguration annoConfig = new AnnotationConfiguration();
            if (returnedVault.GetGUID().CompareGUIDs(guid) && returnedVault.LoggedIn)
            {
                annoConfig.AnnotationObjectTypeID = returnedVault.ObjectTypeOperations.GetObjectTypeIDByAlias("M-Files.DMS.Annotation");
                annoConfig.AnnotationClassID = returnedVault.ClassOperations.GetObjectClassIDByAlias("M-Files.DMS.Annotation");
                annoConfig.TargetObjectPropDefID = returnedVault.PropertyDefOperations.GetPropertyDefIDByAlias("M-Files.DMS.Annotation.TargetObject");
                annoConfig.TargetFilePropDefID = returnedVault.PropertyDefOperations.GetPropertyDefIDByAlias("M-Files.DMS.Annotation.TargetFile");

                // Each alias lookup returns -1 when the alias is missing, so annotations are
                // enabled only when all four resolve.
                if (annoConfig.AnnotationObjectTypeID != -1 &&
                    annoConfig.AnnotationClassID != -1 &&
                    annoConfig.TargetObjectPropDefID != -1 &&
                    annoConfig.TargetFilePropDefID != -1)
                {
                    annoConfig.AnnotationsEnabled = true;
                }

                return annoConfig;
            }
            else
            {
                throw new Exception("Invalid vault access");
            }
        }

        [RestMethod("/vaults/annotationState", Method = "GET")]
        public string GetAnnotationState()
        {
            // The stored annotation state is returned as a string; SetAnnotationState writes it
            // under the "State" key.
            UIDataForAnnotations uiData = new UIDataForAnnotations(LogicContext);
            return uiData.GetAnnotationState().ToString();
        }

        [RestMethod("/vaults/annotationState", Method = "POST")]
        public void SetAnnotationState(string state)
        {
            UIDataForAnnotations uiData = new UIDataForAnnotations(LogicContext);
            uiData.CreateKeyForAnnotationState("State", state);
        }

        [RestMethod("/vaults/annotationApp", Method = "GET")]
        public string CheckAnnotationApp()
        {
            UIDataForAnnotations uiData = new UIDataForAnnotations(LogicContext);
            // Any stored "Type" outside the three known values becomes "pdftron". When annotations
            // are not configured, the stored choice is returned unchanged. When they are
            // configured, only the pdftron variants are kept, so "BrowserDefault" becomes
            // "browserdefault" and then "pdftron".
            List<string> allSekectedApps = new List<string>() { "pdftron", "browserdefault", "pdftronviewonly" };
            var annoApp = uiData.GetValue("Type").ToString().ToLower();
            if (!allSekectedApps.Contains(annoApp))
            {
                return "pdftron";
            }
            var currentVault = GetVault();
            var currentAnnoConfigSetting = GetAnnotationConfiguration(currentVault.GUID);

            if (!currentAnnoConfigSetting.AnnotationsEnabled)
            {
                return annoApp;
            }
            else if (annoApp == "pdftron" || annoApp == "pdftronviewonly")
            {
                return annoApp;
            }
            return "pdftron";
        }

        [RestMethod("/vaults/PreventPrintionEnabled", Method = "GET")]
        public bool CheckPreventPrintandDownload()
        {
            // Reads the print-prevention admin configuration. It answers true only when a
            // "PrintPreventionEnabled" entry exists and its value prints as "1"; a missing set or
            // key gives false.
            NamedValues val = LogicContext.Vault.NamedValueStorageOperations.GetNamedValues(MFNamedValueType.MFAdminConfiguration, "M-Files.Core.PrintPrevention.Configuration");
            if (val != null)
            {
                foreach (string key in val.Names)
                {
                    if (key == "PrintPreventionEnabled")
                    {
                        return val[key]?.ToString() == "1" ? true : false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the remember-me cookie only when the X-RememberUser header converts to true and a
        /// current token exists. The header goes through Convert.ToBoolean, so text other than true
        /// or false throws.
        /// </summary>
        private void saveLoginCookies()
        {

            if (System.Convert.ToBoolean(Helper.GetRequestHeaderValue(System.Web.HttpContext.Current.Request.Headers, "X-RememberUser")) == true && LogicContext.CurrentAuthenticationToken != null)
            {
                string username = LogicContext.CurrentAuthenticationToken.Username;

                // The cookie value is the encrypted "username:password" pair. It lasts one year,
                // is HttpOnly, and is marked Secure only when the request came over TLS.
                string password = Security.Encrypt(username + ":" + LogicContext.CurrentAuthenticationToken.Password);
                DateTime RememberMeExpiryDate = DateTime.Now.AddYears(1);
                if (Helper.IsSecureURL(HttpContext.Request)) //only sets secure flag when the app is on TLS
                {
                    HttpCookie authCookie = new HttpCookie(AUTHENTICATIONCOOKIE, password) { Path = "/", Expires = RememberMeExpiryDate, HttpOnly = true, Secure = true };
                    System.Web.HttpContext.Current.Response.SetCookie(authCookie);
                }
                else
                {
                    HttpCookie authCookie = new HttpCookie(AUTHENTICATIONCOOKIE, password) { Path = "/", Expires = RememberMeExpiryDate, HttpOnly = true };
                    System.Web.HttpContext.Current.Response.SetCookie(authCookie);
                }
            }
            else
            {
                // Without the header, or without a token, any earlier login cookies are expired
                // instead.
                removeLoginCookies();
            }

        }

        /// <summary>
        /// A cookie is expired by sending the same name with an expiry one day in the past; only
        /// cookies the browser actually sent are overwritten.
        /// </summary>
        private void removeLoginCookies()
        {
            var pastExpiryDate = DateTime.Now.AddDays(-1);
            if (System.Web.HttpContext.Current.Request.Cookies[AUTHENTICATIONCOOKIE] != null)
            {
                HttpCookie authCookie = new HttpCookie(AUTHENTICATIONCOOKIE) { Expires = pastExpiryDate };
                System.Web.HttpContext.Current.Response.SetCookie(authCookie);
            }
            if (System.Web.HttpContext.Current.Request.Cookies[USERNAMECOOKIE] != null)
            {
                HttpCookie userCookie = new HttpCookie(USERNAMECOOKIE) { Expires = pastExpiryDate };
                System.Web.HttpContext.Current.Response.SetCookie(userCookie);
            }
            if (System.Web.HttpContext.Current.Request.Cookies[PASSWORDCOOKIE] != null)
            {
                HttpCookie pwCookie = new HttpCookie(PASSWORDCOOKIE) { Expires = pastExpiryDate };
                System.Web.HttpContext.Current.Response.SetCookie(pwCookie);
            }
            if (System.Web.HttpContext.Current.Request.Cookies[ISENCRYPTCOOKIE] != null)
            {
                HttpCookie isEncrypCookie = new HttpCookie(ISENCRYPTCOOKIE) { Expires = pastExpiryDate };
                System.Web.HttpContext.Current.Response.SetCookie(isEncrypCookie);
            }


            // Cache keys are gathered into a list first and removed in a second pass, so no
            // removal happens during the enumeration. Every entry whose key contains
            // "PluginCollection" is dropped.
            List<string> items = new List<string>();
            IDictionaryEnumerator CacheEnumerator = HttpContext.Cache.GetEnumerator();
            while (CacheEnumerator.MoveNext())
                items.Add(CacheEnumerator.Key.ToString());

            for (int i = 0; i < items.Count; i++)
                if (items[i].Contains("PluginCollection"))
                    HttpContext.Cache.Remove(items[i]);
        }

        [RestMethod("/session/useruidata/(:key)", Method = "PUT")]
        public void StoreUserUIData(string key, bool state)
        {
            // Per-user UI flags use UIDataForUserSetting, a store separate from the metadata-card
            // flags above.
            var writeUserSetting = new UIDataForUserSetting(LogicContext);
            writeUserSetting.WriteUIData(key, state);
        }

        [RestMethod("/session/useruidata/(:key)", Method = "GET")]
        public object GetUserUIData(string key)
        {
            var readUserSetting = new UIDataForUserSetting(LogicContext);
            return readUserSetting.GetUIData(key);
        }
    }

}
