/*
 * Builds the values that the login page markup reads from public fields: script minification, the
 * vault to log in to, the URL to go to after login, CSRF state kept in application state, and any
 * error to display. Page_Load chooses the post-login target in one of three ways: openfile.aspx
 * with the current parameters when a document or file is requested, the url parameter with the
 * remaining query appended, or Default.aspx. It then URL-encodes only the path part of that
 * target. Page_LoadComplete runs afterwards and sends the browser to WindowsLogin.aspx when
 * Windows sign-on is set to be used automatically. Logout is exposed as a web method and is also
 * called from the error branches.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BriviNor;
using MFilesAPI;
using BriviNor.Context;
using BriviNor.Context.Connection;
using PRIVITOR;
using PRIVITOR.Utils;
using GARTANO.ReportAuthentication;
using Microsoft.Reporting.WebForms;
using System.Configuration;
using MivaLia;
using System.Web.Security;

using System.Collections;
using System.Text;

using Microsoft.Win32;
using System.Web.Script.Serialization;
using Microsoft.VisualBasic;
using System.Xml.Serialization;

namespace GARTANO
{
	public class login : System.Web.UI.Page
	{	
		public bool minified;
		/// <summary>
		/// Holds the text "true" or "false" rather than a bool, and is set by whichever target
		/// branch Page_Load takes.
		/// </summary>
		public string IsRedirectToOpenfile = "";
		public string paramsForRedirect = "";
		public string targetVault = "";
		public string targetSiteAfterLogin = "";
		public string paramsForRedirectWithoutVaultAsUriEncoded = "";
		public string showError = "";
		public string errorMessageAsHtmlEncoded = "";
		public string VaultFromUrl = "";
		/// <summary>
		/// Stays true unless the error=true branch reads the EnableLogoutonErrors setting.
		/// bool.TryParse writes false when that setting is absent or not a boolean, so with no
		/// setting only the autherror branch logs out.
		/// </summary>
		public bool EnableLogoutonErrors = true;
		/// <summary>
		/// False unless the EncodeAllCharacters setting parses as true, because TryParse writes
		/// false on failure.
		/// </summary>
		protected bool IsAllCharactersEncodeEnabled;

		/// <summary>
		/// Static; it is assigned in each Page_Load and read again by Page_LoadComplete.
		/// </summary>
		public static LogicContext LogicContext;

		/// <summary>
		/// Null unless redirectToLoginPage is non-empty. Page_LoadComplete redirects to Windows
		/// login only while this is null.
		/// </summary>
		public string IsRedirectToLoginPage;
        /// <summary>
        /// Empty when the user is not logged on to the application or when no token is stored under
        /// the session's CSRF_TOKEN application key.
        /// </summary>
        public string gartano_csrf_token;

		protected System.Web.UI.HtmlControls.HtmlForm frmClose;
		protected System.Web.UI.ScriptManager ScriptManager;

		protected void Page_Load(object sender, EventArgs e)
		{
            //Check Vulnerability
            Helper.HasValidRedirectURL(Request);
			minified = ConfigurationManager.AppSettings["Minified"] == "true";

			// A minifiedJs value of exactly "true" or "false" overrides the Minified setting; any
			// other value leaves the setting in force.
			string minifiedJs = Request["minifiedJs"];
			if ( minifiedJs == "true" )
			{
				minified = true;
			}
			else if ( minifiedJs == "false" )
			{
				minified = false;
			}

			bool.TryParse(ConfigurationManager.AppSettings["EncodeAllCharacters"], out IsAllCharactersEncodeEnabled);

			//Check to see if we need to render login page or redirect to login (if no HTML login page)
			string redirectToLoginPage = Request.QueryString["redirectToLoginPage"];
			if (!string.IsNullOrEmpty(redirectToLoginPage))
			{
				IsRedirectToLoginPage = redirectToLoginPage.ToLower();
			}

			Response.AppendHeader("X-UA-Compatible", "IE=9,requiresActiveX=true");


			// Open-file mode is chosen when docid or fileid is present anywhere in the request, or
			// when the url parameter mentions openfile.aspx, which is what openfile.aspx sends
			// when it redirects here.
			bool inOpenfileMode = !string.IsNullOrEmpty(Request["docid"]) || !string.IsNullOrEmpty(Request["fileid"]);

			if(Request.QueryString["url"] != null && Request.QueryString["url"].Contains("openfile.aspx")){
				inOpenfileMode = true;
			}
			
			//Retrieve the redirect parameters
			IList<string> excludeParams = new List<string>();
			// The vault and vaultid parameters are left out of this redirect string.
			excludeParams.Add("vault");
			excludeParams.Add("vaultid");
			paramsForRedirectWithoutVaultAsUriEncoded = Helper.GetRedirectableParamsForURL(Request, excludeParams, true);

			LogicContext = LogicContext.Acquire(this.Context);

			// Any non-empty LoginRequired value in the query, form, cookies or server variables
			// sets the flag; if the value is absent, the flag is cleared.
			LogicContext.Session["loginRequired"] = !string.IsNullOrEmpty(Request.Params["LoginRequired"]);


            // The application-state keys are prefixed with the session ID. The validate flag is
            // set to "True" only when the user is logged on to a vault and is removed when the
            // user is not logged on to the application; in between, it is left untouched.
            if (LogicContext.IsLoggedOnToApplication)
            {
                if (LogicContext.IsLoggedOnToVault)
                {
                    Application[Session.SessionID + "-Validate_CSRF_Token"] = true.ToString();
                }

                gartano_csrf_token = Application[Session.SessionID + "CSRF_TOKEN"] != null ? Application[Session.SessionID + "CSRF_TOKEN"].ToString() : string.Empty;
            }
            else
            {
                Application[Session.SessionID + "-Validate_CSRF_Token"] = null;
            }
            
            

			// The GUID parsed from the request is HTML-encoded. When it is empty, the vault is
			// looked up from the request URI instead.
			targetVault = Server.HtmlEncode(Helper.ParseVaultGUIDFromRequest(Request, LogicContext));

			if (string.IsNullOrEmpty(targetVault))
			{
				targetVault = Helper.GetVaultByURI(LogicContext, Request);
			}

			if (inOpenfileMode)
			{
				// In open-file mode the target keeps every redirectable parameter, and the vault
				// GUID is resolved from the request if it is still unknown.
				paramsForRedirect = Helper.GetRedirectableParamsForURL(Request, true);

                if (string.IsNullOrEmpty(targetVault))
                {
                    targetVault = Helper.GetVaultGUID(LogicContext, Request);
                }

				targetSiteAfterLogin = "openfile.aspx?" + paramsForRedirect;
				IsRedirectToOpenfile = "true";
			}
			else
			{
				if(Request.QueryString["url"] != null)
                {
                    string queryParams = Request.QueryString.ToString();                    
                    if (queryParams.Contains("&"))
                    {                        
                        // QueryString.ToString() gives the encoded query. Splitting on '&' and
                        // starting at element 1 drops the first name=value pair, whatever its
                        // name. For url=a.aspx&x=1&y=2 the rest is x=1&y=2, which gives
                        // a.aspx?x=1&y=2 when there is no v.
                        string[] arrayVariables = queryParams.Split('&');
                        string paramsExceptForTarget = "";
                        for (int ArrayCounter = 1; ArrayCounter <= arrayVariables.Length - 1; ArrayCounter++)
                        {
                            paramsExceptForTarget += arrayVariables[ArrayCounter];
                            if (ArrayCounter != arrayVariables.Length - 1)
                            {
                                paramsExceptForTarget += "&";
                            }
                        }

						// With a v parameter, the target starts from the referrer's last path
						// segment, or from the url value when there is no referrer. Each other key
						// is then appended in key order: the first non-empty v value after '#',
						// and the rest as name=value pairs. For url=a.aspx&x=1&v=abc with no
						// referrer this gives a.aspx?x=1#abc; with v before x it gives
						// a.aspx#abc&x=1.
						if (!string.IsNullOrEmpty(Request["v"]))
						{
							bool vaultParamExist = false;
							bool vaultIsTheFirstParam = true;

							if (Request.UrlReferrer != null)
							{
								targetSiteAfterLogin = Request.UrlReferrer.Segments != null ? Request.UrlReferrer.Segments[Request.UrlReferrer.Segments.Length - 1] : "";
							}
							else
							{
								targetSiteAfterLogin = Request.QueryString["url"];
							}
							foreach (var param in Request.QueryString.AllKeys)
							{
								if(!param.Equals("url"))
								{
									if (param.Equals("v") && !vaultParamExist)
									{
										var vaultparam = Request.Params.GetValues("v");
										if (vaultparam != null)
										{
											foreach (string vParam in vaultparam)
											{
												if (vParam.Length > 0)
												{
													targetSiteAfterLogin = targetSiteAfterLogin + "#" + vParam;
													if (string.IsNullOrEmpty(targetVault))
													{
														targetVault = Helper.GetVaultGUID(LogicContext, Request);
													}
													vaultParamExist = true;
													break;
												}
											}
											// Set even when every v value is empty, so any later
											// pair then starts with '&'.
											vaultIsTheFirstParam = false;

										}
									
									}
									else
									{
										targetSiteAfterLogin = targetSiteAfterLogin + (vaultIsTheFirstParam ? "?" : "&") + param + "=" + Request.Params[param];
										vaultIsTheFirstParam = false;
									}
								}

							}

						}

                        else
                        {
							targetSiteAfterLogin = Request.QueryString["url"] + "?" + paramsExceptForTarget;
						}
                    }
					else
					{
						// Without '&' the url value is the only parameter and is used unchanged.
						targetSiteAfterLogin = Request.QueryString["url"];
					}

                }
				else
                {
					// With no url parameter, the user lands on Default.aspx after login.
					targetSiteAfterLogin = "Default.aspx";
				}

				IsRedirectToOpenfile = "false";
			}

			// there may be parameters added to the url for redirect
			// we may need to encode only the url and leave the parameters as is
			// we look for the first occurance of ? or #
			targetSiteAfterLogin = targetSiteAfterLogin.Trim();
			String encodedURL = String.Empty;
			String[] targetSiteParts = null;

			int qmIndex = targetSiteAfterLogin.IndexOf('?');
			int nsIndex = targetSiteAfterLogin.IndexOf('#');
			char separator = '?';

			// Only the part before the first '?' or '#' is URL-encoded, splitting on whichever
			// comes first. For "my page.aspx?x=1#v" the separator is '?', the parts are "my
			// page.aspx" and "x=1#v", and only the first part is encoded; further separators of
			// the same kind are put back unchanged. For "page.aspx#v?x=1" the separator is '#'.
			if (nsIndex > -1 && (qmIndex < 0 || (qmIndex > -1 && nsIndex < qmIndex)))
				separator = '#';

			targetSiteParts = targetSiteAfterLogin.Split(separator);

			if (targetSiteParts.Length > 0)
			{
				targetSiteAfterLogin = encodedURL = Helper.UrlEncode(targetSiteParts[0]);

				if (targetSiteParts.Length > 1)
				{
					for (int i = 1; i < targetSiteParts.Length; ++i)
					{
						targetSiteAfterLogin += separator + targetSiteParts[i];
					}
				}
			}

			if (Request["error"] == "true" && LogicContext.Settings.SystemLevel.WindowsSSO != "UseAutomatically")
			{
				// The stored error is looked up in this order: the page Session, then the
				// LogicContext session, then application state, where openfile.aspx stores vault
				// error code 11.
				Exception lastError = Session["LastError"] as Exception;
				//EnableLogoutonErrors is being set in web.config
				bool.TryParse(ConfigurationManager.AppSettings["EnableLogoutonErrors"], out EnableLogoutonErrors);

				if (lastError == null)
				{
					// In open file mode, the error may have been stored in the session object.
					lastError = LogicContext.Session["LastError"] as Exception;

					if (lastError == null)
					{
						// Is to be displayed directly in the browser. should be hml encoded already
						lastError = Application["lastError"] as Exception;
					}
				}

				// Known access and COM errors are reduced to their short message and encoded.
				// Otherwise the application-state value is shown as its ToString() text, and a
				// generic internal-error text is the last resort.
				if (lastError != null && (lastError is WebAccessException || lastError is PRIVITOR.WebAccessException
					|| lastError is COMException))
				{
					errorMessageAsHtmlEncoded = Helper.HtmlEncode(ErrorHelper.GetShortMessage(lastError));
				}
				else if (Application["lastError"] != null)
				{
					errorMessageAsHtmlEncoded = Application["lastError"].ToString();
				}
				else
				{
					errorMessageAsHtmlEncoded = Helper.HtmlEncode(I18n.GetString("Alerts.InternalServerError"));
				}

				showError = "true";
				// Cleared so the same stored error is not shown again on a later load.
				Application["lastError"] = null;

				// The error page must not be stored by the server cache or by the browser.
				Response.Cache.SetNoServerCaching();
				Response.Cache.SetNoStore();

				if (EnableLogoutonErrors)
				{
					Logout();
				}
			}
			else if (Request["autherror"] == "true")
			{
				// An authorization failure shows a fixed localized message, with the same no-store
				// caching and optional logout.
				errorMessageAsHtmlEncoded = Helper.HtmlEncode(I18n.GetString("Login.UnauthorizedUser"));
				showError = "true";
				Response.Cache.SetNoServerCaching();
				Response.Cache.SetNoStore();
				if (EnableLogoutonErrors)
				{
					Logout();
				}
			}
			else
			{
				showError = "false";
			}

			// Only the segment before the first '/' is kept: v=abc/object/0-5 gives abc.
			if (!string.IsNullOrEmpty(Request["v"]))
			{
				VaultFromUrl = Request["v"];
				if (VaultFromUrl.Contains("/"))
				{
					VaultFromUrl = VaultFromUrl.Substring(0, VaultFromUrl.IndexOf("/", StringComparison.Ordinal));
				}
			}
		}

		protected void Page_LoadComplete(object sender, EventArgs e)
		{
			// Hands the request, with its whole query string, to WindowsLogin.aspx when sign-on is
			// automatic and neither redirectToLoginPage nor target is present. Response.Redirect
			// ends the response here.
			if (LogicContext.Settings.SystemLevel.WindowsSSO == "UseAutomatically" && IsRedirectToLoginPage == null && Request.QueryString["target"] == null)
			{
				if (Request.QueryString.Count > 0)
				{
					Response.Redirect("WindowsLogin.aspx?" + Request.QueryString);
				}
				else
				{
					Response.Redirect("WindowsLogin.aspx");
				}
			}
		}

		/// <summary>
		/// Callable from page script and from Page_Load. It disconnects the application connection
		/// when logged on, restores default session settings, and swallows every exception so a
		/// failed logout never surfaces.
		/// </summary>
		[System.Web.Services.WebMethod]
		public static void Logout()
		{
			MivaLia.LogicContext LogicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);
			try
			{
				if (LogicContext.IsLoggedOnToApplication)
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
