using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Web.SessionState;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Net;
using System.Text.RegularExpressions;

using BriviNor;
using BriviNor.Context;
using BriviNor.Context.Connection;

using MFilesAPI;

using MivaLia;

using PRIVITOR;
using PRIVITOR.Utils;
using PRIVITOR.RestFilters;

using Newtonsoft.Json.Linq;

namespace GARTANO
{
	public class Global : System.Web.HttpApplication
	{
		private IContainer components;
		Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();

		public Global()
		{
			InitializeComponent();
		}

		#region " Web Form Designer Generated Code "
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new Container();
		}

		public override void Init()
		{
			base.Init();
		}
		#endregion

		protected void Session_Start(Object sender, EventArgs e)
		{
			// Mark the session cookie as secure when HTTPS is used
			if (PRIVITOR.Utils.Helper.IsSecureURL(HttpContext.Current.Request))
			{
				Response.Cookies["ASP.NET_SessionId"].Secure = true;
			}
		}

		public void Application_Start(System.Object sender, System.EventArgs e)
		{
			// Read the version from the configuration.
			Application["Version"] = System.Web.Configuration.WebConfigurationManager.AppSettings["MFVersion"];

			// Read settings for preshared key requirement
			ReadPresharedKeySettings();

			// Load the version in the i18n.
			BriviNor.I18n.MFVersion = Application["Version"].ToString();

			// Add the autologin-filter into the chain (before session is initialized).
			PRIVITOR.RestHandlerFactory.PrependFilter(new PRIVITOR.RestFilters.AutoLoginFilter());

			// Reporting not yet loaded.
			Application["ReportingLoaded"] = false;

			// Try loading report viewer assemblies
			TryLoadingReportViewerAssemblies();

			// Assembly resolving for loading assemblies on-demand
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
		}

		private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = args.Name.Substring(0, args.Name.IndexOf(','));

			if (assemblies.ContainsKey(name))
				return assemblies[name];
			else
				return null;
		}

		private void NotifyBeginRequest(object sender, System.EventArgs e)
		{
			HttpContext context = HttpContext.Current;
			MivaLia.Settings.SystemLevelSettings settings = new MivaLia.Settings.SystemLevelSettings();
			settings.SetKeyPath(PRIVITOR.Utils.Helper.GetSiteSpecificKey(LogicContext.GetMFilesVersion(context.Application), context.Request));
			settings.Load(null, null);

			string language = settings.Language;

			try
			{
				if (language.ToLower() != "auto")
				{   // set from settings
					var culture = new System.Globalization.CultureInfo(language, false);
					Thread.CurrentThread.CurrentUICulture = culture;
				}
				else
				{   // auto from client
					BriviNor.I18n.SetCurrentUICulture(context.Request.UserLanguages);
				}
			}
			catch (Exception useCultureE)
			{   // culture did not work so storing exception for later use
				Application["error"] = useCultureE;
				throw useCultureE;
			}

			var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
			if (!currentCulture.DateTimeFormat.IsReadOnly)
			{
				System.Globalization.Calendar gc = currentCulture.OptionalCalendars.FirstOrDefault(c => c is System.Globalization.GregorianCalendar);
				currentCulture.DateTimeFormat.Calendar = gc != null ? gc : currentCulture.Calendar;
			}
		}

		private void NotifyEndRequest(object sender, System.EventArgs e)
		{
			// Forget about the culture in this thread
			Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.CurrentCulture;
		}
		
		public void Application_BeginRequest(System.Object sender, System.EventArgs e)
		{
			// Check for preshared key requirement
			if (!IsPresharedKeyValid(HttpContext.Current) )
			{
				this.Response.StatusCode = 403;
				this.Response.End();
				return;
			}
			bool isLogoutJustification = false;
			
			// Check if authorization header includes bearer token, if yes then we shall not need SAML token for logic part
			string authorizationHeader = PRIVITOR.Utils.Helper.GetRequestHeaderValue(HttpContext.Current.Request.Headers, "Authorization");

			if ( (!String.IsNullOrEmpty(authorizationHeader) && authorizationHeader.ToLower().StartsWith("bearer")) ||
				 (!String.IsNullOrEmpty(PRIVITOR.Utils.Helper.GetRequestHeaderValue(HttpContext.Current.Request.Headers, "X-Authentication"))) )
			{
				isLogoutJustification = true;
			}

			// Try to receive X-Access-Token from the request, something like with access_token parameters from sharedlinks
			string accessToken = !String.IsNullOrEmpty(HttpContext.Current.Request.QueryString["access_token"]) ? HttpContext.Current.Request.QueryString["access_token"] :
								 (!String.IsNullOrEmpty(HttpContext.Current.Request.QueryString["select"]) ? HttpContext.Current.Request.QueryString["select"] : "");

			// Read settings from Application storage if available
			JObject settings = null;
			string sessionID = null;

			if (!String.IsNullOrEmpty(accessToken))
			{
				string data = (string)HttpContext.Current.Application[accessToken];

				if (data != null)
				{
					isLogoutJustification = true;
					settings = JObject.Parse(data);

					sessionID = (string)settings["sessionID"];

					PRIVITOR.Utils.Helper.log(
						string.Format("Application_BeginRequest > sessionID: {0}{1}    token: '{2}'", 
							sessionID != null ? sessionID.ToPartiallyMasked() : "null",
							Environment.NewLine,
							accessToken.ToPartiallyMasked()
						)
					);

					if (sessionID != null)
					{
						// Remove old session cookie and use the specific one and add required justification
						HttpContext.Current.Request.Cookies.Remove("ASP.NET_SessionId");
						
						Helper.log(
							string.Format("<Application_BeginRequest> add sessionID {0}", sessionID.ToPartiallyMasked())
						);

						if (PRIVITOR.Utils.Helper.IsSecureURL(HttpContext.Current.Request))
						{
							HttpContext.Current.Request.Cookies.Add(new HttpCookie("ASP.NET_SessionId", sessionID) { Secure = true });
						}
						else
						{
							HttpContext.Current.Request.Cookies.Add(new HttpCookie("ASP.NET_SessionId", sessionID));
						}

						if (!String.IsNullOrEmpty(authorizationHeader) && authorizationHeader.ToLower().StartsWith("bearer"))
						{
							Helper.WritableHeaders(HttpContext.Current.Request).Remove("Authorization");
						}
					}
					else    // No session available, use Vault Job Server (with some predefined security constraints)
					{
						// Adding authentication header, computer name, session header and vault header to request
						string vaultJS_Authorization = (string)settings["Authorization"];
						string vaultJS_ComputerName = (string)settings["ComputerName"];
						string vaultJS_SessionIdentifier = (string)settings["SessionIdentifier"];
						string vaultJS_VaultGUID = (string)settings["VaultGUID"];

						if (vaultJS_Authorization != null && vaultJS_ComputerName != null && vaultJS_SessionIdentifier != null && vaultJS_VaultGUID != null)
						{
							Helper.WritableHeaders(HttpContext.Current.Request).Add("Authorization", vaultJS_Authorization);
							Helper.WritableHeaders(HttpContext.Current.Request).Add("X-SessionID", vaultJS_SessionIdentifier);
							Helper.WritableHeaders(HttpContext.Current.Request).Add("X-ComputerName", vaultJS_ComputerName);
							Helper.WritableHeaders(HttpContext.Current.Request).Add("X-Vault", vaultJS_VaultGUID);
						}
					}
				}
			}

			// 
			// special wopi-target and check for CSRF
			// 
			string path = HttpContext.Current.Request.Url.AbsolutePath;
			
			if (path.Contains("WopiHost.aspx"))
			{
				// we have "token" parameter available in settings and cookies available on request
				if (settings != null)
				{
					string dtoken = (string)settings["token"];
					string atoken = null;

					bool bIsDesktopClient = settings.ContainsKey("isDesktopClient") && (bool)settings["isDesktopClient"];

					// We might have direct redirect (from viewer) which is more prone to failure on getting custom headers when loading the external app

					if (dtoken == null && bIsDesktopClient)
					{
						PRIVITOR.Utils.Helper.log(
							string.Format("Application_BeginRequest > WopiHost requested by redirect")
						);

						HttpCookieCollection cookies = HttpContext.Current.Request.Cookies;
						
						bool bIsValid = false;
						string afkKey = sessionID + "AFT_KEY";
						string afkValueKey = sessionID + "AFT_Value";
						string afkValue = (Application[afkKey] as string) ?? string.Empty;
						string afkValueValue = (Application[afkValueKey] as string) ?? string.Empty;

						Helper.log(
							string.Format(
								"WopiHost > Page_Load{0}" +
								"sessionID: {1}{0}" +
								"AppState AFTKEY key: '{2}' => '{3}'{0}" +
								"AppState AFTKEY value: '{4}' => '{5}'",
								Environment.NewLine + "    ",
								sessionID.ToPartiallyMasked(),
								afkKey.ToPartiallyMasked(15, 7), afkValue.ToPartiallyMasked(),
								afkValueKey.ToPartiallyMasked(15, 7), afkValueValue.ToPartiallyMasked()
							)
						);

						HttpCookie token_cookie = cookies[afkValue];
						if (token_cookie != null && token_cookie.Value == afkValueValue)
						{
							Helper.log(
								string.Format("Application_BeginRequest > AFT cookie is valid")
							);

							bIsValid = true;
						}
						else
						{
							Helper.log(
								string.Format("Application_BeginRequest >  afkKey '{0}' not found from cookies", afkValue)
							);
						}

						if (!bIsValid)
						{
							Helper.log(
								string.Format("Application_BeginRequest > no valid AFT found from cookie")
							);

							Response.StatusCode = 403;
							Response.End();
							return;
						}
						
						atoken = accessToken;
					}
					else
					{
						// We have the settings either from original App or from proxy call
						atoken = (string)settings["token"];

						Helper.log(
							string.Format("Application_BeginRequest > WopiHost requested with OTAT, actual token: '{0}'", atoken.ToPartiallyMasked())
						);

						if (!String.IsNullOrEmpty(atoken) && HttpContext.Current.Application[atoken] != null)
						{
							string oneTimeToken = accessToken;
							Helper.WritableHeaders(HttpContext.Current.Request).Add("X-One-Time-Token", oneTimeToken);
						}
					}

					// adding the actual SAML token to request
					if (atoken != null)
					{
						Helper.WritableHeaders(HttpContext.Current.Request).Add("X-Access-Token", atoken);
					}

					isLogoutJustification = true;
				}

				if (!isLogoutJustification)
				{
					Response.StatusCode = 403;
					Response.End();
					return;
				}
			}

			// Special things for authentication-page
			if (path.StartsWith("/Authentication/", StringComparison.InvariantCultureIgnoreCase))
			{
				// Authentication pages are excluded from CSRF and session-cookie checks
				isLogoutJustification = true;
			}

			// Also report-viewer related items should be excluded from CSRF and session-cookie checks
			// Request items:
			// ~/ReportViewerWebControl.axd?Culture=1033&ReportSession=hcqbksylqfeae0aehlejnjuo&ControlID=c788d59d64d74b75b8361a9c06de4c8a&Exporttype=XLSX&OpType=Export&FileName=Object+report&ContentDisposition=OnlyHtmlInline
			// ~/reportviewer/report.aspx
			if (path.EndsWith("ReportViewerWebControl.axd", StringComparison.InvariantCultureIgnoreCase) ||
				path.EndsWith("report.aspx", StringComparison.InvariantCultureIgnoreCase) )
			{
				isLogoutJustification = true;
			}

			// CSRF-protection
			// 
			// We need to check session cookie and CSRF-protection in a way that ANY session means that protections
			// are activated after first post, this will cause problems in case we are joining the browser context
			// later than session start or if the ongoing session is not using custom CSRF header infor or is not initialized.
			//
			// The session cookie is dropped unless the anti-forgery cookie stored for the session matches,
			// and non-GET requests must carry the CSRF token stored for the session when validation is enabled.
			if (Request.Cookies["ASP.NET_SessionId"] != null && !isLogoutJustification)
			{
				sessionID = Request.Cookies["ASP.NET_SessionId"].Value;

				if (Application[sessionID + "AFT_KEY"] != null)
				{
					string afkValue = (string)Application[sessionID + "AFT_KEY"];
					HttpCookie afkCookie = HttpContext.Current.Request.Cookies[afkValue];
					if (afkCookie == null)
					{
						Request.Cookies.Remove("ASP.NET_SessionId");
					}
					else
					{
						string cookieValue = afkCookie.Value;
						String afkvalueValue = Application[sessionID + "AFT_Value"].ToString();
						if (afkvalueValue != cookieValue)
						{
							Request.Cookies.Remove("ASP.NET_SessionId");
						}
					}
				}

				// Resolve the HTTP method, honouring the _method override
				string httpMethod = HttpContext.Current.Request.HttpMethod;
				if (!String.IsNullOrEmpty(HttpContext.Current.Request["_method"]))
				{
					httpMethod = HttpContext.Current.Request["_method"];
				}

				// Check for POST/PUT/DELETE to start CSRF-check
				if (!String.Equals("GET", httpMethod, StringComparison.InvariantCultureIgnoreCase))
				{
					if (Application[sessionID + "-Validate_CSRF_Token"] != null)
					{
						if (PRIVITOR.Utils.Helper.IsKeyAvailableInRequestHeader(Request.Headers, "gartano-csrftoken") ||
							Request.Form["gartano-csrftoken"] != null)
						{
							string csrfTokenFromRequest = "";
							string csrfTokenFromApplication = "";

							string request_csrftoken =
							  PRIVITOR.Utils.Helper.GetRequestHeaderValue(Request.Headers, "gartano-csrftoken");

							if (!String.IsNullOrEmpty(request_csrftoken))
							{
								csrfTokenFromRequest = request_csrftoken;
							}
							else if (!String.IsNullOrEmpty(Request.Form["gartano-csrftoken"]))
							{
								csrfTokenFromRequest = Request.Form["gartano-csrftoken"];
							}
							else
							{
								KillRequestOnCSRF(httpMethod);
							}

							if (Application[sessionID + "CSRF_TOKEN"] != null)
							{
								csrfTokenFromApplication = (string)Application[sessionID + "CSRF_TOKEN"];
							}
							else
							{
								KillRequestOnCSRF(httpMethod);
							}

							// Request token and the token in the session must be the same
							if (!string.IsNullOrEmpty(csrfTokenFromRequest) &&
								!string.IsNullOrEmpty(csrfTokenFromApplication) &&
									!csrfTokenFromApplication.Equals(csrfTokenFromRequest, StringComparison.InvariantCultureIgnoreCase))
							{
								KillRequestOnCSRF(httpMethod);
							}
						}
						else
						{
							KillRequestOnCSRF(httpMethod);
						}
					}
				}
			}

			NotifyBeginRequest(sender, e);
		}

		// Stop the request if CSFR token check fails
		private void KillRequestOnCSRF(string httpMethod)
		{
			// log the 403 error
			RESTError error = new RESTError();
			error.URL = Request.Path;
			error.Method = httpMethod;
			error.Status = 403;

			error.Stack = BriviNor.I18n.GetString("EventLog.CSRFTokenMissing");
			error.Exception = new RESTException();
			error.Exception.Name = error.Exception.Message = "403 Forbidden";
			Guid transactionID = Guid.NewGuid();
			PRIVITOR.Utils.Helper.WriteToApplicationLog(PRIVITOR.Utils.Helper.FormatExceptionDetailsForEventLog(error, transactionID.ToString(), ""), EventLogEntryType.Information, true, transactionID.ToString());

			Response.StatusCode = 403;
			Response.End();

			return;
		}

		public void Application_EndRequest(System.Object sender, System.EventArgs e)
		{
			NotifyEndRequest(sender, e);
		}

		public void Application_PreSendRequestHeaders(object sender, System.EventArgs e)
		{
			// security headers
			if (Options.Default.CrossFrameDisabled)
			{
				if (Options.Default.AllowCrossFrameSites != string.Empty)
				{
					string[] allowedHosts = Options.Default.AllowCrossFrameSites.Split(',');

					if (allowedHosts.Length != 0)
					{
						// Internet Explorer browser case
						if (Request.Browser.Browser.ToLower().Contains("internetexplorer"))
						{
							if (Request.UrlReferrer != null)
							{
								string loginsiteUrl = GetHostName(Request.UrlReferrer.AbsoluteUri);

								if (!allowedHosts.Contains(loginsiteUrl))
								{
									// the referrer isn't in the list of allowed hosts, so framing is denied
									Response.Headers.Set("X-Frame-Options", "Deny");
								}
							}
						}
						// MS Edge browser
						else if (!string.IsNullOrEmpty(Request.UserAgent) && Request.UserAgent.IndexOf("Edge") > -1)
						{
							if (Request.UrlReferrer != null)
							{
								string loginsiteUrl = GetHostName(Request.UrlReferrer.AbsoluteUri);

								if (!allowedHosts.Contains(loginsiteUrl))
								{
									// the referrer isn't in the list of allowed hosts, so framing is denied
									Response.Headers.Set("X-Frame-Options", "Deny");
								}
							}
						}
						else  // Others like Chrome, Safari etc..
						{
							Response.Headers.Set("Content-Security-Policy", "frame-ancestors " + string.Join(" ", allowedHosts));
						}
					}
				}
				else   //Default scenario
				{
					Response.Headers.Set("X-Frame-Options", "SAMEORIGIN");
				}
			}

			Response.Headers.Remove("Server");
			Response.Headers.Remove("X-AspNet-Version");
			Response.Headers.Remove("X-Powered-By");
		}

		// Make absolute uri to Host url i.e http://SampleUrl
		private string GetHostName(string absoluteUri)
		{
			int slash2 = absoluteUri.IndexOf('/', absoluteUri.IndexOf('/') + 2);
			return absoluteUri.Substring(0, slash2);
		}

		public void Application_Error(System.Object sender, System.EventArgs e)
		{
			var error = Server.GetLastError();
			// for some reason the session dies (forced by Microsoft/IIS) and therefore
			// the html-site tried to push session related things into void...
			// Stepping into LogicContext.Acquire(...) will break chained commands with "Authorization understood" response
			// causing total processing error as the client seizes further actions...

			// transport the WebAccessException from InnerException to error if found
			error = (error.InnerException as WebAccessException) ?? error;

			Session["LastError"] = error;

			// Exception manager
			// - Conditionals for specific exceptions shall be handled either here or in login.aspx (or redirrecting to some specific error handler page for those)
			// Conditions included here shall NOT be logged as MFWebExceptions in event log
			if (error is System.TimeoutException || error.InnerException is System.TimeoutException)
			{
				Response.Redirect("~/login.aspx?timeout=true", true);
				return;
			}
			else if (error is HttpException && !Response.IsClientConnected)
			{   // Get this for instance when deleting multiple files and then browser cancels requests...
				return;
			}

			// Other error conditions shall go to event log only if they are NOT of any specified exceptions above
			if (error.Message.Contains("Invalid state parameter."))
			{
				// When trying to fetch the token.oauth2 the value is flushed out from the vault by GARTANO-clients
				// causing vault log to display errors. This is the reason why the normal error handling should
				// just drop out from writing to event log.
				PRIVITOR.Utils.Helper.WriteToApplicationLog("Suspicious Error in M-Files Web:\n\n" + error, EventLogEntryType.Warning);
			}
			else if (!(error is WebAccessException) &&
					 !(error is PRIVITOR.WebAccessException) &&
					 !error.Message.Contains("does not exist.") &&
					 !(error is System.Web.HttpRequestValidationException) &&
					 !(error.InnerException is System.Web.HttpRequestValidationException) &&
					 !(error is ViewStateException) &&
					 !(error.InnerException is ViewStateException) &&
					 !(error is System.Globalization.CultureNotFoundException) &&
					 !(error.InnerException is System.Globalization.CultureNotFoundException) &&
					 !(error.InnerException is System.UnauthorizedAccessException))
			{   // Uncaugth exceptions which DO reach these lines only
				PRIVITOR.Utils.Helper.WriteToApplicationLog("Uncaught exception in M-Files Web:\n\n" + error, EventLogEntryType.Error);
			}

			// Logout may cause following errors which should not be logged, especially when it causes logging-loop
			if (Request.Url.PathAndQuery.Contains("login.aspx?error=true") ||
				error is System.Web.HttpRequestValidationException ||
				error.InnerException is System.Web.HttpRequestValidationException)
			{
				return;
			}
			if (error is ViewStateException ||
				error.InnerException is ViewStateException)
			{   // Site got reloaded in middle of action, do not proceed with anything... SUPER DIRTY SUPPRESSION of
				// NullPointerExceptions with GARTANOViewState.viewStateMac
				return;
			}
			if (error is System.Globalization.CultureNotFoundException ||
				error.InnerException is System.Globalization.CultureNotFoundException)
			{   // Client did not support accepted culture like de_CH and brauser requested for auto culture
				return;
			}

			Exception loggedError = error.InnerException ?? error;
			PRIVITOR.Utils.Helper.log(
				string.Format(
					"<Applicatio_Error> Exception : {0}{1}{2}{1}",
					loggedError.Message, Environment.NewLine, loggedError.StackTrace
				)
			);

			PRIVITOR.Utils.Helper.log(
				string.Format(
					"Applicatio_Error > calling LogicContext.Acquire"
				)
			);

			// Acquire the logic context...
			LogicContext logicContext = LogicContext.Acquire(this.Context);

			// We need to make sure no vault operations are running when we try to set the last error!
			if (logicContext.Session != null &&
				logicContext.Session.Lock != null)
			{
				Action releaseReaderLock = logicContext.AcquireWriterLock();
				try
				{
					logicContext.Session["LastError"] = error;
					Session["error"] = error;
					if (error is WebAccessException)
					{
						Context.ClearError();
					}
				}
				finally
				{
					releaseReaderLock();
				}
			}

			if (error.InnerException is System.UnauthorizedAccessException)
			{   // Access denied or invalid OAuth2 token, should go to login page
				// Although we are trying to make some visibility to GARTANO Event Log
				Session["error"] = error.InnerException;
				PRIVITOR.Utils.Helper.WriteToApplicationLog("Exception in M-Files Web:\n\n" + error, EventLogEntryType.Information);
				Response.Redirect("~/login.aspx?autherror=true", false);
			}
			else
			{   // Proceed with caution to login page with some error flags...
				Response.Redirect("~/login.aspx?error=true", true);
			}
		}

		public void Session_End(Object sender, EventArgs e)
		{
			PRIVITORSession session = (PRIVITORSession)Session["defaultSession"];
			if (session == null) 
				return;
			
			// Session ending clear the CSRF-token
			PRIVITOR.Utils.Helper.ClearCSRFToken_AntiForgeToken();

			bool? isDefaultContext = session["IsDefaultContext"] as bool?;
			if (!isDefaultContext.HasValue || !isDefaultContext.Value)
				return;

			IConnection connection = (IConnection)session["Connection"];
			if (connection != null && connection.Vault != null)
			{
				var vaultSilence = (MFilesAPI.IVault)connection.Vault;
				vaultSilence.LogOutSilent();
			}

			if (connection != null && connection.Application != null)
			{
				var applicationSilence = (MFilesAPI.IMFilesServerApplication)connection.Application;
				applicationSilence.Disconnect();
			}
			session["Connection"] = null;
		}

		public void Application_End(Object sender, EventArgs e)
		{
			try
			{
				PRIVITOR.Utils.RSAKeyManager.AccessKeyManager(Application).Uninit();
			}
			catch (System.Exception)
			{
				// Cannot fail!
			}
		}

		/// <summary>
		/// Try to load the report viewer assemblies to the environment.
		/// </summary>
		private void TryLoadingReportViewerAssemblies()
		{
			#region " Load reporting "

			var facadeNames = new List<string>()
			{
				"Microsoft.ReportViewer.Common",
				"Microsoft.ReportViewer.WebForms"
			};

			// Load the assemblies from the disk.
			const string versionNumber = "12.0.0.0";
			const string publicKeyToken = "89845dcd8080cc91";
			var dllPaths = new List<string>();

			// 1. path in server installation.
			try
			{
				var MfilesWebServerDir = Helper.GetInstallDir(Application["Version"].ToString());
				var mfwAnycpuDir = Path.Combine(MfilesWebServerDir, @"Bin\anycpu");

				dllPaths.Add(mfwAnycpuDir);
			}
			catch (Exception)
			{
				// We cannot even get the directory.
				// Ignore this.
			}

			//2. bin-folder relative to GAC location in live environment
			string mfwAnycpuBinDir = Path.Combine(
				Assembly.GetExecutingAssembly().CodeBase.Substring(8), @"..\..\..\bin\anycpu"
			);
			dllPaths.Add(mfwAnycpuBinDir);

			// 3. the redist\ReportViewer folder relative to the assembly location.
			string trialDir = Path.Combine(
				Assembly.GetExecutingAssembly().CodeBase.Substring(8), @"..\..\..\..\..\redist\ReportViewer"
			);
			dllPaths.Add(trialDir);

			// Try each of the assemblies.
			foreach (var assemblyFacadeName in facadeNames)
			{
				var assemblyName = new AssemblyName(string.Format(
					"{0}, Version={1}, PublicKeyToken={2}",
					assemblyFacadeName, versionNumber, publicKeyToken
				));

				var assembly = default(Assembly);
				// Load the given dll from each of the directories.
				foreach (var path in dllPaths)
				{
					assemblyName.CodeBase = Path.GetFullPath(Path.Combine(
						path, assemblyFacadeName + ".dll"
					));
					try
					{
						assembly = Assembly.Load(assemblyName);
						this.assemblies[assemblyFacadeName] = assembly;
						break;
					}
					catch (FileNotFoundException)
					{
						// Ignore, we just continue from the next directory.
					}
					catch (Exception exception)
					{
						Helper.WriteToApplicationLog(
							"Error while loading assembly.\n\n" + exception.ToString(),
							EventLogEntryType.Error
						);
					}
				}

				// Log a warning if not loaded.
				if (assembly == null)
				{
					Helper.WriteToApplicationLog(
						"Could not load assembly: " + assemblyFacadeName,
						EventLogEntryType.Warning
					);
					return;
				}
			}

			// Everything was loaded fine.
			Application["ReportingLoaded"] = true;
			#endregion
		}

		/// <summary>
		/// Reads settings for preshared key requirement from the registry
		/// </summary>
		private void ReadPresharedKeySettings()
		{
			bool presharedKeyRequired = false;
			List<string> presharedKeys = new List<string>();

			// Preshared key required?
			string presharedKeyPath = Helper.GetSiteSpecificKey(LogicContext.GetMFilesVersion(this.Application));

			// Use default path if not found
			RegValue keyValue = RegistryHelper.ReadRegValue(
					RegistryHelper.HKEY_LOCAL_MACHINE,
					RegistryHelper.enumRegistryAccessFlags.WOW6432Node,		// force x32 on x64
					presharedKeyPath,
					"PresharedKeyRequired"
			);
			if (null == keyValue)
			{
				presharedKeyPath = Helper.GetGlobalKey(LogicContext.GetMFilesVersion(this.Application));
				keyValue = RegistryHelper.ReadRegValue(
						RegistryHelper.HKEY_LOCAL_MACHINE,
						RegistryHelper.enumRegistryAccessFlags.WOW6432Node,		// force x32 on x64
						presharedKeyPath,
						"PresharedKeyRequired"
				);
			}
			if (null != keyValue)
			{
				presharedKeyRequired = (int)keyValue.GetValue() != 0;
			}

			// Don't read preshared keys if not required
			if (presharedKeyRequired)
			{
				// Read up to 5 preshared keys
				for (int i = 1; i <= 5; i++)
				{
					RegValue presharedKeyFile = RegistryHelper.ReadRegValue(
							RegistryHelper.HKEY_LOCAL_MACHINE,
							RegistryHelper.enumRegistryAccessFlags.WOW6432Node,		// force x32 on x64
							presharedKeyPath,
							"PresharedKey" + i.ToString()
					);
					string presharedKey = null;
					if (null != presharedKeyFile)
					{
						presharedKey = presharedKeyFile.GetValue().ToString();
					}

					if (!String.IsNullOrEmpty(presharedKey))
					{
						presharedKeys.Add(presharedKey);
					}
				}
			}

			Application["PresharedKeyRequired"] = presharedKeyRequired;
			Application["PresharedKeys"] = presharedKeys;
		}

		/// <summary>
		/// Check that preshared key is present the request
		/// </summary>
		/// <param name="context">Current HTTP context</param>
		private static bool IsPresharedKeyValid(HttpContext context)
		{
			bool presharedKeyValid = true;

			// Do we check for preshared key at all?
			if ((bool)context.Application["PresharedKeyRequired"])
			{
				// Exclusions to the preshared key check
				ConcurrentDictionary<string, bool> excludedPaths = new ConcurrentDictionary<string, bool>();
				ConcurrentDictionary<string, bool> excludedRestUrls = new ConcurrentDictionary<string, bool>();

				// Paths not requiring preshared key
				excludedPaths.TryAdd("SetPresharedKey.ashx".ToLower(), true);
				excludedPaths.TryAdd("SharedLinks.aspx".ToLower(), true);
				excludedPaths.TryAdd("wopi.ashx".ToLower(), true);

				string path = context.Request.AppRelativeCurrentExecutionFilePath.ToLower();
				path = path.Replace("~/", ""); // convert from ~/structure/getfiletypeicon to structure/getfiletypeicon
				if (excludedPaths.ContainsKey(path))
				{ // return before we even used reg expressions...
					return true;
				}

				// Regular expressions for REST URLs not requiring preshared key
				// e.g. /REST/structure/filetypes/537/icon but we do here with no extension so revert from ~rest/structure/filetypes/537/icon => /structure/filetypes/537/icon and
				// e.g. /REST/SharedLinks/2bd63ce9-a969-4d45-a0f0-ec07e6cb69a6/15-242pdf/content
				// e.g. /REST/SharedLinks/2bd63ce9-a969-4d45-a0f0-ec07e6cb69a6/15-242pdf/sharedfileinfo
				excludedRestUrls.TryAdd(@"^/structure/filetypes/([^/]+)/icon$", true);
				excludedRestUrls.TryAdd(@"^/sharedlinks/((?:\x7B|%7B)[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12}(?:\x7D|%7D)|[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12})/([^/]+)/content$", true);
				excludedRestUrls.TryAdd(@"^/sharedlinks/((?:\x7B|%7B)[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12}(?:\x7D|%7D)|[A-F0-9]{8}(?:-[A-F0-9]{4}){3}-[A-F0-9]{12})/([^/]+)/sharedfileinfo$", true);

				// check and return before we even get into the remaining parameter checks
				if (path.Contains("rest"))
				{
					path = context.Request.PathInfo;
					if (path.EndsWith(".aspx")) // Remove extension from request.
					{
						path = path.Substring(0, path.LastIndexOf('.'));
					}

					foreach (string key in excludedRestUrls.Keys)
					{
						Regex reExcludedRestUrls = new Regex(key, RegexOptions.IgnoreCase | RegexOptions.Compiled);

						if (reExcludedRestUrls.Match(path).Success)
						{ // we cannot continue since we are here, so return...
							return true;
						}
					}
				}

				// Paths/URLs with preshared key
				string presharedKey = PRIVITOR.Utils.Helper.GetRequestParameter(context, "X-PresharedKey", "presharedKey");
				if (null == presharedKey)
				{   // Try cookie if update was not done from header or query param
					HttpCookie cookie = context.Request.Cookies["gartano-presharedkey"];
					if (null != cookie)
					{
						presharedKey = cookie.Value;
					}
				}

				List<string> presharedKeys = (List<string>)context.Application["PresharedKeys"];
				if (!presharedKeys.Contains(presharedKey))
				{ // preshared key not valid (or present)
					presharedKeyValid = false;
				}
			}

			return presharedKeyValid;
		}
	}
}
