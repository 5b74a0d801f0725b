using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using BriviNor.Structs;
using BriviNor;
using PRIVITOR;
using PRIVITOR.RestHandlers;
using PRIVITOR.Utils;


namespace GARTANO
{
    /// <summary>
    /// This is the code behind on the WindowsLogin page. Used when the server is set up for single sign on.
    /// </summary>
    public class WindowsLogin : System.Web.UI.Page
    {
        #region Variables

        private const string Hash = "#";

        public bool minified = ConfigurationManager.AppSettings["Minified"] == "true";
        public WindowsIdentity identity = (WindowsIdentity)HttpContext.Current.User.Identity;

        // Vaults accessible. If there is only one, we will log in to the vault, otherwise we show
        // a list of links for login.
        public string VaultListAsHtmlWithEncodedValue = "";
        public string InvalidVault = "";
        public string showError = "false";
        public string errorMessageAsHtmlEncoded = "";
        public string windowsSSO = "";

        /// <summary>
        /// Use a static so that we perserve stuff on refresh/postback.
        /// </summary>
        public static MivaLia.LogicContext LogicContext = null;
        private PRIVITOR.RestHandlers.SessionHandler sessionObj = null;

        #endregion

        #region Controls
        protected bool IsAllCharactersEncodeEnabled;

        /// <summary>
        /// The auto-generate <form>. Needs to cover the whole page.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm form2;

        /// <summary>
        /// Used to handle async requests and show a loading indicator.
        /// </summary>
        protected ScriptManager ScriptManager2;

        /// <summary>
        /// Used to try another login if the windows user don't have access to a specific vault/vault not valid
        /// </summary>
        protected HtmlAnchor LinkToLoginPage;

        /// <summary>
        /// Used to show an error message.
        /// </summary>
        protected HtmlGenericControl InvalidVaultError;
        #endregion

        /// <summary>
        /// The Page_Load function
        /// This will figure out how many vaults the current user has acces to an log in
        /// to them directly, or give the user a page where the vaults are listed with a link
        /// to log in.
        /// </summary>
        /// <param name="sender">Page load event sernder</param>
        /// <param name="e">Page load Event</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Helper.HasValidRedirectURL(Request);

            //generate new token after session expired
            if (Session.IsNewSession)
            {
                Helper.ClearCSRFToken_AntiForgeToken();
            }
            if (string.IsNullOrEmpty(Helper.GetRequestParameter(Context, "X-Extensions", "extensions")))
            {
                Helper.WritableHeaders(Context.Request).Add("X-Extensions", "GARTANO,IML");
            }

            LogicContext = MivaLia.LogicContext.Acquire(Context);

            LogicContext.Session["loginRequired"] = !string.IsNullOrEmpty(Request.Params["LoginRequired"]);
            windowsSSO = LogicContext.Settings.SystemLevel.WindowsSSO;

            if (LogicContext.Settings.SystemLevel.WindowsSSO == "DefaultLogin")
            {
                InvalidVaultError.InnerText = I18n.GetString("Login.ErrorCurrentWindowsUserAuthenticationNotEnabled");
            }
            else
            {
                if (Request["error"] == "true" )
                {
                    Exception exception = Session["LastError"] as Exception;

                    Boolean.TryParse(ConfigurationManager.AppSettings["EncodeAllCharacters"], out IsAllCharactersEncodeEnabled);
                    //First let's check session
                    if (exception == null)
                    {
                        //then get it from LogicContext
                        exception = (LogicContext.Session["LastError"] as Exception) ??
                                    (Application["lastError"] as Exception);
                    }

                    if (exception != null && (exception is WebAccessException || exception is System.Runtime.InteropServices.COMException))
                    {
                        errorMessageAsHtmlEncoded = Helper.HtmlEncode(ErrorHelper.GetShortMessage(exception));
                    }
                    else
                    {
                        if (Application["lastError"] != null)
                        {
                            errorMessageAsHtmlEncoded = Application["lastError"].ToString();
                        }
                        else
                        {
                            errorMessageAsHtmlEncoded = Helper.HtmlEncode(I18n.GetString(@"Alerts.InternalServerError"));
                        }
                    }

                    showError = "true";

                    Application["lastError"] = null;
                }
                else
                {
                    showError = "false";
                }

                try
                {
                    // Acquire MFilesAPISession.
                    if (LogicContext.Vault == null || !LogicContext.Vault.LoggedIn)
                    {
                        LogicContext.LogIn(new BriviNor.Structs.Input.Authentication()
                        {
                            AuthenticationType = "SSO"
                        });
                        Helper.SetApplicationSessionTokens();
                    }

                    if (string.Equals(HttpContext.Current.Request.QueryString["url"], "configuration.aspx", StringComparison.OrdinalIgnoreCase))
                    {
                        Response.Redirect("configuration.aspx");
                    }

                    string vaultGUID = Helper.GetVaultGUID(LogicContext, Request);
                    if (string.IsNullOrEmpty(vaultGUID))
                    {
                        vaultGUID = Helper.GetVaultByURI(LogicContext, Request);
                    }
                    List<Vault> onlineVaults;
                    try
                    {
                        if (!string.IsNullOrEmpty(vaultGUID))
                        {
                            LoginToVaultAndRedirect(vaultGUID);
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        var vaultName = (from x in LogicContext.OnlineVaultList where x.GUID == vaultGUID select x).FirstOrDefault().Name;
                        Application["lastError"] =
                            String.Format(Helper.HtmlEncode(BriviNor.I18n.GetString("Login.NoLoginVault")), vaultName);
                    }

                    sessionObj = PRIVITOR.RestHandler.Acquire<SessionHandler>(Context);
                    onlineVaults = sessionObj.VaultList();

                    if (onlineVaults == null || onlineVaults.Count == 0)
                    {
                        VaultListAsHtmlWithEncodedValue = Helper.HtmlEncode(I18n.GetString(@"Login.NoVaultsForCurrentUser"));
                    }
                    else if (onlineVaults.Count() == 1)
                    {
                        LoginToVaultAndRedirect(onlineVaults.First().GUID);
                    }
                    else
                    {
                        getVaultAndLogin(onlineVaults);
                    }
                }
                catch (Exception ex)
                {
                    if (ErrorHelper.ExtractMFilesErrorCode(ex.Message) == 2057)
                    {
                        InvalidVaultError.InnerText = I18n.GetString("Login.AllLicenseAreInUseError");
                    }
                    else
                    {
                        InvalidVaultError.InnerText = ex.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Try to log into a vault, if no available users where found show an error message, otherwise go to defined page.
        /// </summary>
        /// <param name="vaultGuid">The vault GUID</param>
        private void LoginToVaultAndRedirect(string vaultGuid)
        {
            vaultGuid = vaultGuid.Trim();
            // GUID is badly formatted or not a valild filesystem path, try to fix it.
            if (vaultGuid[0] != '{') vaultGuid = "{" + vaultGuid;
            if (vaultGuid[vaultGuid.Length - 1] != '}') vaultGuid += "}";

            bool vaultLoggedIn = false;

            try {
                LogicContext.LogInToVault(vaultGuid);
                vaultLoggedIn = true;
            } catch(Exception) {
                InvalidVaultError.InnerText = I18n.GetString(@"Login.NoLoginAccount");
            }
            
            if (vaultLoggedIn)
            {
                if (Request.QueryString["url"] != null)
                {
                    if (string.Equals(Request.QueryString["url"],
                        "default.aspx",
                        StringComparison.InvariantCultureIgnoreCase))
                    {
                        var redirectURL = getRedirectURL();
                        Response.Redirect(redirectURL);
                        return;
                    }

                    if (string.Equals(Request.QueryString["url"]
                            , "openfile.aspx"
                            , StringComparison.InvariantCultureIgnoreCase))
                    {
                        //if no params then it is version 
                        var queryString
                          = Helper.GetRedirectableParamsForURL(Request, false);
                        Response.Redirect("openfile.aspx?allowwindowslogin=false&" + queryString);
                        return;
                    }

					if (string.Equals(Request.QueryString["url"],
                       "listing.aspx",
                       StringComparison.InvariantCultureIgnoreCase))
					{
						var redirectURL = getRedirectURL();
						Response.Redirect(redirectURL);
						return;
					}

                    string requestedUrl = Request.QueryString["url"];
                    if (IsLocalUrl(requestedUrl))
                    {
                        Response.Redirect(requestedUrl + Hash + Request["v"]);
                        return;
                    }
                }
				
                if(!String.IsNullOrEmpty(Request["docid"]) || !String.IsNullOrEmpty(Request["v"]))
                {
                    //if we do not have URL and have docId or version ID we want open file with this info
                    //for example from .mfiles file
                    var queryString
                        = Helper.GetRedirectableParamsForURL(Request, false);
                    Response.Redirect("openfile.aspx?allowwindowslogin=false&" + queryString);
                    return;
                }

                Response.Redirect("Default.aspx");
            }
        }

        /// <summary>
        /// Checks whether the given URL points to this site.
        /// </summary>
        /// <param name="url">The URL to check.</param>
        /// <returns>True if the URL is relative or targets the current host.</returns>
        private bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            string trimmed = url.Trim();
            if (trimmed.Length > 1 && (trimmed[0] == '/' || trimmed[0] == '\\') && (trimmed[1] == '/' || trimmed[1] == '\\'))
                return false;

            Uri absolute;
            if (Uri.TryCreate(trimmed, UriKind.Absolute, out absolute))
            {
                return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
                    && string.Equals(absolute.Host, Request.Url.Host, StringComparison.OrdinalIgnoreCase);
            }

            return Uri.IsWellFormedUriString(trimmed, UriKind.Relative) || !trimmed.Contains(":");
        }

        /// <summary>
        /// If there are more then one vaults on a server, show a list of the available vaults where one can be selected.
        /// </summary>
        /// <param name="vaults">The list of vaults that should be used to produce the list.</param>
        private void getVaultAndLogin(System.Collections.Generic.List<BriviNor.Structs.Vault> vaults)
        {
            var queryMoreParams = string.Empty;

            queryMoreParams = Helper.GetRedirectableParamsForURL(Request, false);
            if (queryMoreParams.Length > 0) queryMoreParams = "&" + queryMoreParams;

            foreach (BriviNor.Structs.Vault vault in vaults)
            {
	            VaultListAsHtmlWithEncodedValue += "<a href=\"?vault="
					+ Helper.HtmlAttributeEncode(vault.GUID + queryMoreParams) 
					+ "\">" 
					+ Helper.HtmlEncode(vault.Name) + "</a><br />";
            }
        }

	    /// <summary>
	    /// Creates the redirect URL for a sucessfull login.
	    /// Note that this depends on the URL parameter being provided, otherwise a session redirect will occur.
	    /// </summary>
	    /// <returns>The redirect URL for a successful login.</returns>
	    private string getRedirectURL()
	    {
		    // Custom URL parameters.
		    var queryString
				= Helper.GetRedirectableParamsForURL(
					Request, new List<string>() { "V" }, false);

		    // Hashbang parameters.
			var hashBangQueryParams = string.Join("&", Request.QueryString.AllKeys
				.Where(key => key.ToString() != "url" 
					&& !(Helper.REDIRECTABLE_PARAMETERS.Except(new[] { "v", "V" }).Contains(key.ToString())))
				.Select(key => string.Format("{0}={1}", key.ToString(), Request.QueryString[key.ToString()])))
				.Split(new[] { "v=", "V=" }, StringSplitOptions.RemoveEmptyEntries);

		    var hashBangPart = hashBangQueryParams.Length > 0 ? string.Format("{0}{1}", Hash, hashBangQueryParams[hashBangQueryParams.Length - 1]) : string.Empty;

		    return Request.QueryString["url"] + "?" + queryString + hashBangPart;
	    }

        /// <summary>
        /// Logout the current user. This can be called from the client script as a callback.
        /// </summary>
        [WebMethod]
        public static void Logout()
        {
            MivaLia.LogicContext LogicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);
            try
            {
                if(LogicContext.IsLoggedOnToApplication)
                {
                    LogicContext.MFilesApplication.Disconnect();
                }

                LogicContext.LoadDefaultSessionSettings();
            }
            catch
            {
            }
        }
    }
}
