/*
 * Base master page that makes sure a vault session exists before a page renders, then loads the
 * display and feature settings it exposes through public fields. Page_Load first tries to log in
 * from remember-me or username/password cookies and from the configured auto-login. It transfers
 * to RedirectLogin.aspx when none of these marks an auto-login as ongoing. It then calls
 * SetConfigurationItems, which layers request values over vault and system settings through
 * ReadSettings. Finally it looks up the user's display name, builds the localized plugin and
 * cookie-policy HTML, and copies the CSRF and anti-forgery tokens kept in application state under
 * the session ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using System.Configuration;
using BriviNor;
using BriviNor.Utils;
using MFilesAPI;
using Newtonsoft.Json.Linq;
using BriviNor.Structs.Input;
using System.Web.UI.HtmlControls;
using PRIVITOR.Utils;
using PRIVITOR.RestHandlers;
using MivaLia;
namespace GARTANO
{
    /// <summary>
    /// Base class of master pages.
    /// </summary>
    public partial class GARTANOMaster : System.Web.UI.MasterPage
    {
        /// <summary>
        /// Replaced on every load by the UseUtc request value, or by the vault's UTC setting when
        /// that value is absent or not a boolean.
        /// </summary>
        public bool UseUTC = false;
        /// <summary>
        /// Show top menu.
        /// </summary>
        public bool TopMenu = true;
        public bool WOPIEnabled = false;
        public string WOPISrcDomain;
        public string WOPIDiscoveryUrl;
        /// <summary>
        /// Session timeout in minutes from the sessionState configuration section; left at 0 when
        /// the section is not found.
        /// </summary>
        public int SessionTimeOutFromWebConfig;
        /// <summary>
        /// Timeout from the application options; left at 0 when Options is null.
        /// </summary>
        public int SessionTimeOutFromRegistry;
        /// <summary>
        /// Show breadcrumb.
        /// </summary>
        public bool ShowBreadCrumb = true;
        public bool CanSaveViewSettings = false;
        /// <summary>
        /// Show task pane.
        /// </summary>
        public bool ShowTaskPane = true;
        /// <summary>
        /// Show navigator.
        /// </summary>
        public bool ShowNavigator = true;
        /// <summary>
        /// Show properties.
        /// </summary>
        public bool ShowProperties = true;
        /// <summary>
        /// Show search pane.
        /// </summary>
        public bool ShowSearchPane = true;
        public int LayOut;
        public string SerializedVaultDataOfUser = string.Empty;
        public bool ShowApplet = false;
        public bool ReturnFromWopi = false;
        /// <summary>
        /// HTML built in Page_Load from the localized plugin message; stays empty unless the
        /// message splits into exactly five parts.
        /// </summary>
        public string mfilesforchromeAsHtmlWithEncodedValue = "";
        public string UserNameForDisplay;
        public bool ShowLogOut = false;
        public bool ShowVaults = true;
        public bool ChangeVaultLanguage = true;
        public bool ShowContextMenu = false;
        /// <summary>
        /// Value stored in application state under the key given by the select query parameter.
        /// </summary>
        public string SelectInfo;
        public int userId;
        /// <summary>
        /// Using with Preview button
        /// </summary>
        public bool ShowPreviewButton = false;
        public bool EnableShare = false;
        public bool AllowSharingLatest = false;
        public int DefaultShareExpireIn;
        /// <summary>
        /// The anti-forgery values and the CSRF token below are copied from application state keys
        /// made of the session ID plus a suffix; each is empty when its key is absent.
        /// </summary>
        public string antiForgeToken_Key;
        public string antiForgeToken_Value;
        public string gartano_csrf_token;
        /// <summary>
        /// Parsed from the EncodeAllCharacters app setting; stays false when the setting is missing
        /// or not a boolean.
        /// </summary>
        protected bool IsAllCharactersEncodeEnabled;
        public LogicContext LogicContext;
        public bool CanShowCookiePolicy;
        public string WhyCookieDescription;
        /// <summary>
        /// Value of the gartano-presharedkey cookie, or empty when that cookie is absent.
        /// </summary>
        public string presharedKey = "";
        /// <summary>
        /// HTML built from the localized cookie-policy message; stays empty when the message
        /// contains no '%'.
        /// </summary>
        public string CookiePolicyMessage = "";

        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="queryParameter">The query parameter.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        protected T ReadSettings<T>(string queryParameter, T defaultValue)
        {

            // Request[...] searches the query string, form, cookies and server variables in that
            // order, so any of them can supply the setting. A value that Convert.ChangeType cannot
            // turn into T falls back to the default. With T as bool, "false" gives false and "abc"
            // gives the default; with T as int, "2" gives 2.
            var s = Request[queryParameter];
            if (!string.IsNullOrEmpty(s))
            {
                try
                {
                    return (T)Convert.ChangeType(s, typeof(T));
                }
                catch {}
            }
            return defaultValue;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Adds the X-Extensions header to the incoming request only when the parameter lookup
            // comes back empty, so a value the client already supplied is kept.
            if (string.IsNullOrEmpty(PRIVITOR.Utils.Helper.GetRequestParameter(Context, "X-Extensions", "extensions")))
                Helper.WritableHeaders(this.Context.Request).Add("X-Extensions", "GARTANO,IML");

            LogicContext = LogicContext.Acquire(Context);
            // Everything in this block runs only when there is no logged-in vault. Its last step
            // transfers to the login page unless auto-login reported itself as ongoing.
            if (LogicContext.Vault == null || !LogicContext.Vault.LoggedIn)
            {
                var autoLoginOngoing = false;
                var rememberMeToken = string.Empty;
                var userName = string.Empty;
                var password = string.Empty;
                BriviNor.Structs.Input.Authentication auth = new BriviNor.Structs.Input.Authentication();
                try
                {
                    //Check If user has WebAccessAuth cookie
                    if (Request.Cookies["gartano-remembermeToken"] != null)
                    {
                        // The remember-me cookie is URL-decoded, decrypted and split on ':', and
                        // its first two parts become the user name and password. Example: a
                        // decrypted token "user1:pw1" logs in as user1 with pw1. A token with no
                        // ':' logs in with empty strings.
                        rememberMeToken = HttpUtility.UrlDecode(Request.Cookies["gartano-remembermeToken"].Value);
                        if (rememberMeToken != null)
                        {
                            rememberMeToken = PRIVITOR.Utils.Security.Decrypt(rememberMeToken);

                            var decodeRememberMeToken = rememberMeToken.Split(':');
                            if (decodeRememberMeToken != null && decodeRememberMeToken.Length > 1)
                            {
                                userName = decodeRememberMeToken[0].ToString();
                                password = decodeRememberMeToken[1].ToString();
                            }
                            LogicContext.LogIn(new BriviNor.Structs.Input.Authentication() { Username = userName, Password = password, Domain = null, AuthenticationType = "automatic" });

                            Helper.SetApplicationSessionTokens();

                        }
                    }
                    else if (Request.Cookies["gartano-username"] != null && Request.Cookies["gartano-password"] != null)
                    {
                        // Used only when there is no remember-me cookie. Both the username and the
                        // password cookies must be present. They are decrypted only when an
                        // isEncrypted cookie also exists, whatever that cookie's value.
                        userName = HttpUtility.UrlDecode(Request.Cookies["gartano-username"].Value);
                        password = HttpUtility.UrlDecode(Request.Cookies["gartano-password"].Value);

                        if (Request.Cookies["isEncrypted"] != null)
                        {
                            userName = PRIVITOR.Utils.Security.Decrypt(userName);
                            password = PRIVITOR.Utils.Security.Decrypt(password);
                        }
                        LogicContext.LogIn(new BriviNor.Structs.Input.Authentication() { Username = userName, Password = password, Domain = null, AuthenticationType = "automatic" });

                        Helper.SetApplicationSessionTokens();
                    }
                }
                catch
                {
                    // Rethrows unchanged, so a failed cookie login ends the request with that
                    // exception instead of reaching the redirect below.
                    throw;
                }
                // With no AutoLoginVault configured, the result of the attempt is discarded and
                // autoLoginOngoing stays false. Only the vault-specific attempt can set it, after
                // which the context is acquired again to pick up the new session.
                if (LogicContext.Options.IsAutoLoginEnabled)
                {
                    if (string.IsNullOrEmpty(LogicContext.Options.AutoLoginVault))
                    {
                        PRIVITOR.RestFilters.AutoLoginFilter.TryPerformAutoLogin(PRIVITOR.RestFilters.MethodSecurity.AutoLogin, LogicContext);
                    }
                    else
                    {
                        autoLoginOngoing = PRIVITOR.RestFilters.AutoLoginFilter.TryPerformAutoLogin(PRIVITOR.RestFilters.MethodSecurity.AutoLoginVault, LogicContext);
                        LogicContext = LogicContext.Acquire(Context);
                    }
                }
                // Server.Transfer ends execution of this page, so nothing after this block runs.
                // The target gets the last URL segment plus the query string rebuilt with
                // lowercased keys. Example: Default.aspx?ID=5&View=2 transfers to
                // RedirectLogin.aspx?url=Default.aspx&id=5&view=2. Looking up values by the
                // lowercased key works because the query-string collection matches keys without
                // regard to case.
                if (!autoLoginOngoing)
                {
                    int bb = Request.Url.Segments.Length;
                    if (Request.QueryString.Count > 0)
                    {
                        string queryStringPassing = "";
                        foreach (string key in Request.QueryString)
                        {
                            if (!string.IsNullOrEmpty(key))
                            {
                                string strvalue = "";
                                string newlowercasekey = key.ToLower();
                                strvalue = Request.QueryString[newlowercasekey];
                                queryStringPassing = queryStringPassing + '&' + newlowercasekey + '=' + strvalue;
                            }
                        }
                        Server.Transfer("RedirectLogin.aspx?url=" + Request.Url.Segments[bb - 1] + queryStringPassing);
                    }
                    else
                    {
                        Server.Transfer("RedirectLogin.aspx?url=" + Request.Url.Segments[bb - 1]);
                    }
                }
            }
            SetConfigurationItems();
            // A select query parameter marks a return from the WOPI flow. Its value is a key into
            // application state, and SelectInfo becomes null when nothing is stored under that
            // key.
            if (Request.QueryString["select"] != null)
            {
                ReturnFromWopi = true;
                string tempName = Request.QueryString["select"].ToString();
                string r = (string)HttpContext.Current.Application[tempName];
                SelectInfo = r;
            }


            try
            {
                // Get user's full name.
                userId = LogicContext.Vault.GetUserID();
                // Reads item userId from value list 6 and uses its name as the user's display
                // name.
                ValueListItem user = LogicContext.Vault.ValueListItemOperations.GetValueListItemByID(6, userId);
                this.UserNameForDisplay = user.Name;
            }
            catch (Exception ex)
            {
                // Error code 27 from this lookup clears the defaultSession entry and transfers to
                // the login page; every other error is rethrown.
                if (PRIVITOR.Utils.ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 27)
                {
                    HttpContext.Current.Session["defaultSession"] = null;
                    int temp = Request.Url.Segments.Length;
                    Server.Transfer("RedirectLogin.aspx?url=" + Request.Url.Segments[temp - 1]);
                }
                else
                    throw;
            }

            /* Additions for mfileforchrome popup start*/

            Response.AppendHeader("X-UA-Compatible", "IE=9,requiresActiveX=true");
            string plugingaurdwrappedupperpart = BriviNor.I18n.GetString("Chrome.PluginError");
            string platFormOS = Request.Browser.Platform;
            string supportForChromeMfiles = "";
            // Platforms whose name starts with "Win" get the installer download link; all others
            // get the archive link.
            if (platFormOS.IndexOf("Win") == 0)
                supportForChromeMfiles = "https://downloads.example/public/Add-ons/Browser_Plugin/Browser-Plugin.exe";
            else
                supportForChromeMfiles = "https://downloads.example/public/Add-ons/Browser_Plugin/Browser-Plugin.zip";
            // The localized message must split on '%' into exactly five parts. Parts 0, 2 and 4
            // are plain text, and parts 1 and 3 become the texts of the two links; each part is
            // HTML-encoded. Example: "A%B%C%D%E" renders A, a link reading B, C, a link reading D,
            // then E. Any other part count leaves the field empty.
            string[] getplugingaurdWrappedStringInParts = plugingaurdwrappedupperpart.Split('%');

            const int expectedSplitteredStringLength = 5;
            if (getplugingaurdWrappedStringInParts.Length == expectedSplitteredStringLength)
            {
                //This htmlEncode is required as it decodes those html encodings and html encode them in next link
                mfilesforchromeAsHtmlWithEncodedValue = PRIVITOR.Utils.Helper.HtmlEncode(getplugingaurdWrappedStringInParts[0]) +
                                  "<a  id='chromewebstoreLink' target='_blank' href='https://chrome.google.com/webstore/detail/m-files-for-chrome/lapmgejioldofnecdomcdgblbiffefhb' > "
                                  + PRIVITOR.Utils.Helper.HtmlEncode(getplugingaurdWrappedStringInParts[1]) + "</a>" + PRIVITOR.Utils.Helper.HtmlEncode(getplugingaurdWrappedStringInParts[2]) +
                                  "<a   id='chromesupportlink' target='_blank' href=" + supportForChromeMfiles
                                  + " > " + PRIVITOR.Utils.Helper.HtmlEncode(getplugingaurdWrappedStringInParts[3]) + "</a>" + PRIVITOR.Utils.Helper.HtmlEncode(getplugingaurdWrappedStringInParts[4]);
            }


            string[] cookiePolicy = BriviNor.I18n.GetString("CookiePolicyMessage").Split('%');

            // Only the first two parts are used, the first as text and the second as the link
            // text.
            if (cookiePolicy.Length > 1)
            {
                CookiePolicyMessage = PRIVITOR.Utils.Helper.HtmlEncode(cookiePolicy[0]) + "<a id='cookiePolicyLink' href='javascript:void(0)' >" + PRIVITOR.Utils.Helper.HtmlEncode(cookiePolicy[1]) + "</a>";
            }

            //GARTANO CSRF token
            HttpCookie presharedKeyCookie = Request.Cookies["gartano-presharedkey"];
            if (presharedKeyCookie != null)
                presharedKey = presharedKeyCookie.Value;


            antiForgeToken_Key = Application[Session.SessionID + "AFT_KEY"] != null ? Application[Session.SessionID + "AFT_KEY"].ToString() : string.Empty;
            antiForgeToken_Value = Application[Session.SessionID + "AFT_Value"] != null ? Application[Session.SessionID + "AFT_Value"].ToString() : string.Empty;

            // Stores the string "True" under the session's validation key, then reads the
            // session's CSRF token from application state.
            Application[Session.SessionID + "-Validate_CSRF_Token"] = true.ToString();
            gartano_csrf_token = Application[Session.SessionID + "CSRF_TOKEN"] != null ? Application[Session.SessionID + "CSRF_TOKEN"].ToString() : string.Empty;
            Boolean.TryParse(ConfigurationManager.AppSettings["EncodeAllCharacters"], out IsAllCharactersEncodeEnabled);
        }
        /// <summary>
        /// Combines request overrides with vault and system settings. Page_Load calls it only after
        /// login handling, because it reads LogicContext.Settings.
        /// </summary>
        private void SetConfigurationItems()
        {
            // Each ReadSettings call lets a request value win over the vault setting, which serves
            // as the default.
            LayOut = ReadSettings<int>("LayOut", LogicContext.Settings.VaultLevel.LayOut);
            TopMenu = ReadSettings<bool>("Topmenu", LogicContext.Settings.VaultLevel.ShowTopMenu);
            ShowBreadCrumb = ReadSettings<bool>("Breadcrumb", LogicContext.Settings.VaultLevel.ShowBreadCrumb);
            UseUTC = ReadSettings<bool>("UseUtc", LogicContext.Settings.VaultLevel.UseUTCDateTime);


            WOPIEnabled = LogicContext.Settings.VaultLevel.WOPIEnabled;

            WOPISrcDomain = LogicContext.Settings.SystemLevel.WOPISrcDomain;

            WOPIDiscoveryUrl = LogicContext.Settings.VaultLevel.WOPIDiscoveryURI;

            SessionStateSection sessionStateSection = (SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState");
            if (sessionStateSection != null)
            {
                // Timeout is a TimeSpan; a 20-minute timeout gives 20, and the int cast drops any
                // fraction of a minute.
                SessionTimeOutFromWebConfig = (int)sessionStateSection.Timeout.TotalMinutes;
            }

            if (LogicContext.Options != null)
            {
                SessionTimeOutFromRegistry = LogicContext.Options.SessionTimeout;
            }

            // Check Can Save View Settings is configured.
            CanSaveViewSettings = LogicContext.Settings.controls.CanSaveViewSettings;
            // Should we show Log out button?
            ShowLogOut = LogicContext.Settings.TaskPane.ShowLogout;
            // Should we to use context menus?
            ShowContextMenu = LogicContext.Settings.controls.ShowContextMenu;

            // Configure the layout.
            LayOut = ReadSettings<int>("LayOut", LayOut);
            // Read a second time with the values already chosen as defaults, so the request value
            // wins again and an absent or invalid value keeps the earlier result.
            TopMenu = ReadSettings<bool>("Topmenu", TopMenu);
            ShowBreadCrumb = ReadSettings<bool>("Breadcrumb", ShowBreadCrumb);


            // Configure applet.
            if (LogicContext.Vault != null)
            {
                // The applet is considered only when the session's license allows modifications;
                // otherwise ShowApplet keeps its false default. Without an Applet query value the
                // vault setting decides. With one, the value is parsed, and an unparsable value
                // gives false.
                if (LogicContext.Vault.WithSessionInfo(s => s.LicenseAllowsModifications))
                {
                    ShowApplet = string.IsNullOrWhiteSpace(Request.QueryString["Applet"])
                        ? LogicContext.Settings.VaultLevel.EnableApplet
                        : ReadSettings<bool>("Applet", ShowApplet);
                }
            }
            // These three have no vault setting here, so they keep their true defaults unless the
            // request overrides them.
            ShowProperties = ReadSettings<bool>("Metadatacard", ShowProperties);
            ShowTaskPane = ReadSettings<bool>("Taskpane", ShowTaskPane);
            ShowSearchPane = ReadSettings<bool>("Searchpane", ShowSearchPane);
            EnableShare = LogicContext.Settings.VaultLevel.EnableShare;
            AllowSharingLatest = LogicContext.Settings.VaultLevel.AllowSharingLatest;
            DefaultShareExpireIn = LogicContext.Settings.VaultLevel.DefaultShareExpireIn;

            // Cookie policy tool - hide if no cookies
            CanShowCookiePolicy = LogicContext.Settings.SystemLevel.CanShowCookiePolicy;
        }

        /// <summary>
        /// Check whether current user is a System Administrator
        /// System Administrator has permissions to do web config and have unlimited API requests
        /// </summary>
        /// <returns></returns>
        protected bool IsSystemAdministrator()
        {
            // Tests the system administrator bit in the account's server roles. A missing vault,
            // or any exception while reading the account, gives false.
            try
            {
                if (LogicContext.Vault != null)
                {
                    string accountName = LogicContext.Vault.WithSessionInfo(s => s.AccountName);
                    var loginAccount = LogicContext.MFilesApplication.LoginAccountOperations.GetLoginAccount(accountName);
                    if (((int)loginAccount.ServerRoles & (int)MFServerLoginAccountRole.MFServerLoginAccountRoleSystemAdministrator) == (int)MFServerLoginAccountRole.MFServerLoginAccountRoleSystemAdministrator)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
