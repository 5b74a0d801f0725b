/*
 * Handles a page request authorized by the X-Access-Token header. Page_Load finds the token's JSON
 * in application state, queues that entry for cleanup and acquires a MivaLia.LogicContext. For a
 * logged-on context it sets the token expiry, the action URL and the favicon, which are exposed to
 * the page through protected members. FinalizeResponse runs last from finally, adding no-cache
 * headers on success or turning the reply into an empty 400 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using PRIVITOR.Utils;
using BriviNor;

using Newtonsoft.Json.Linq;
using System.Web.Configuration;
using System.Security;

namespace GARTANO
{
    public partial class WopiHost : System.Web.UI.Page
    {       
        public MivaLia.LogicContext LogicContext { get; private set; }

        /// <summary>
        /// Read from configuration when the page object is created; used only when the configured
        /// session timeout is negative.
        /// </summary>
        private System.Web.Configuration.SessionStateSection SessionStateWebConfig
           = (System.Web.Configuration.SessionStateSection)ConfigurationManager.GetSection("system.web/sessionState");

        /// <summary>
        /// Holds the expiry in milliseconds since the Unix epoch, UTC; it stays 0 if
        /// SetAccessTokenTtl never runs.
        /// </summary>
        private ulong m_TokenTtlEpoch;
        private string m_actionURL;    
        private string m_accessToken;
        private string m_favIcon = "";

        /// <summary>
        /// Returns the expiry as a decimal string of epoch milliseconds, or "0" before
        /// SetAccessTokenTtl has run.
        /// </summary>
        protected string AccessTokenTTL()
        {
            return m_TokenTtlEpoch.ToString();
        }

        protected string AccessToken()
        {
            return m_accessToken;
        }

        protected string ActionURL()
        {
            Helper.log($"WopiHost > ActionURL: m_actionURL={m_actionURL}");
            return m_actionURL;
        }

        protected string FavIcon
        {
            get { return m_favIcon; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // success becomes true only through SetActionURL. Any early exit or exception leaves
            // it false, and FinalizeResponse then answers 400.
            bool success = false;
            JObject objectTokenData=null;

            try
            {
                Helper.log("WopiHost > Page_Load"); 
                m_accessToken = HttpContext.Current.Request.Headers["X-Access-Token"];

                if (string.IsNullOrEmpty(m_accessToken))
                {
                    throw new ArgumentException("Invalid token");
                }

                Helper.log($"WopiHost > Page_Load > access token : {m_accessToken.ToPartiallyMasked()}");
                // A header value with no stored entry yields null here, which skips straight to
                // the failure response.
                string tokenData = (string)HttpContext.Current.Application[m_accessToken];

                // Cleanup is queued before the data is parsed or the logon checked, so it is
                // scheduled even if either step fails.
                if (!string.IsNullOrEmpty(tokenData))
                {
                    // Delete the token data
                    AppStateDataCleaner.EnqueCleanup(m_accessToken, AppStateDataCleaner.SecondsInWeek, AppStateDataCleaner.AllowIfScheduled.All);

                    objectTokenData = JObject.Parse(tokenData);
                    wopi.AddExistingVaultSessionIdAndVaultHeaders(objectTokenData);

                    Helper.log("WopiHost > Page_Load > Calling LogicContext.Acquire");
                    LogicContext = MivaLia.LogicContext.Acquire(this.Context);

                    Helper.log($"WopiHost > Page_Load > cacheKey:{LogicContext.SessionCacheKey}");

                    if (LogicContext.IsLoggedOnToApplication)
                    {
                        // The session is made writable before SetActionURL stores action_url in
                        // it.
                        LogicContext.ReadOnlySession = false;

                        SetAccessTokenTtl();   
                        // Only the action URL decides success; the expiry and favicon steps do not
                        // change the status code.
                        success = SetActionURL();

                        SetFavIconUrl(objectTokenData);

                        Title = I18n.GetString("Wopi.PageTitle"); 
                    }
                    else
                    {
                        Helper.log("WopiHost > Page_Load > NOT LOGGED TO APPLICATION");
                    }
                }
                else
                {
                    Helper.log("WopiHost > Page_Load > tokendata not found in application!");
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown; the finally block still produces a
                // response.
                Helper.log($"WopiHost > Page_Load > Exception : {ex.Message}{Environment.NewLine}{ex.StackTrace}");
            }
            finally
            {
                FinalizeResponse(success, objectTokenData);
            }
        }

        private void SetFavIconUrl(JObject objectTokenData)
        {
            Helper.log($"WopiHost > SetFavIconUrl");

            try
            {
                var officeApps = BriviNor.WOPI.OfficeAppsCache.GetApps(LogicContext);
                Helper.log($"WopiHost > OfficeApps count: {officeApps?.Count ?? -1}");

                if (officeApps != null)
                {
                    // A missing fileObj makes the second indexer throw on null, which the catch
                    // below logs.
                    var fileExtension = (string) objectTokenData["fileObj"]["Extension"];
                    Helper.log($"WopiHost > fileExtension: {fileExtension}");
                    // Picks the first app whose Extensions list contains the extension with exact,
                    // case-sensitive equality. If none matches, First throws, the exception is
                    // logged and m_favIcon stays empty.
                    m_favIcon = officeApps.Where(app => app.Extensions.Exists(ext => ext == fileExtension)).First().FavIconUrl;
                    Helper.log($"WopiHost > favIcon URL: {m_favIcon}");
                }
            } 
            catch (Exception e)
            {
                Helper.log($"WopiHost > Exception: {e.Message}{e.StackTrace}");
            }
        }

        private void FinalizeResponse(bool success, JObject wopiTokenData)
        {
            HttpResponse r = HttpContext.Current.Response;

            if (success)
            {
                Helper.log("WopiHost > FinalizeResponse >Success response.");

                r.AppendHeader("Cache-Control", "no-cache, no-store");
                r.AppendHeader("Pragma", "no-cache");
                r.AppendHeader("Expires", "-1");

                // When a one-time token header is present, that application entry is removed and
                // the token data must carry sessionID. Without it the exception leaves
                // FinalizeResponse, and Page_Load, after the no-cache headers were already added.
                string accessToken = Helper.GetRequestHeaderValue(HttpContext.Current.Request.Headers, "X-One-Time-Token");
                if (!string.IsNullOrEmpty(accessToken))
                {
                    HttpContext.Current.Application.Remove(accessToken);
                    
                    if (wopiTokenData == null || string.IsNullOrEmpty((string)wopiTokenData["sessionID"])) { 
                        Helper.log($"WopiHost > FinalizeResponse > null tokenData");
                        throw new ArgumentException("WopiHost > FinalizeResponse > null tokenData");
                    }
                    Helper.SetApplicationSessionTokens((string)wopiTokenData["sessionID"]);
                }
            }
            else
            {
                // Every failure path ends here as an empty 400: no token, unknown token, no logon,
                // or no action URL.
                r.StatusCode = 400;
                r.SuppressContent = true;
                Helper.log($"WopiHost > Response = {r.StatusCode}.");
            }
        }

        /// <summary>
        /// For example, a 20-minute timeout puts the expiry 1,200,000 ms past the current epoch
        /// milliseconds.
        /// </summary>
        private void SetAccessTokenTtl()
        {
            int sessionTimeoutMinutes = (int)LogicContext.Options.SessionTimeout;

            #region SessionTimeout write-back related setting
            // A negative option falls back to the web.config sessionState timeout; the int cast
            // drops any fractional minutes.
            if (sessionTimeoutMinutes < 0)
            {
                sessionTimeoutMinutes = (int)SessionStateWebConfig.Timeout.TotalMinutes;
            }
            #endregion

            Helper.log($"WopiHost > SetAccessTokenTtl > timeout in minutes {sessionTimeoutMinutes}");

            DateTime utcTimeOut = DateTime.UtcNow.AddMinutes(sessionTimeoutMinutes);

            // Convert to ms epoch.
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            TimeSpan span = (utcTimeOut - dt);
            // The cast from double truncates fractional milliseconds.
            m_TokenTtlEpoch = (ulong)span.TotalMilliseconds;

            Helper.log($"WopiHost > SetAccessTokenTtl > timeout in epoch : {m_TokenTtlEpoch} (UTC date : {utcTimeOut.ToShortDateString()}, {utcTimeOut.ToShortTimeString()})");
        }
        
        /// <summary>
        /// Reads the token JSON again from application state instead of reusing the parsed object.
        /// Any parse error, including null data, is caught and leaves actionURL empty; a missing
        /// actionUrl key also yields null.
        /// </summary>
        private bool SetActionURL()
        {
            string wopiTokenData = Context.Application[m_accessToken] as string;

            Helper.log($"WopiHost > SetActionURL > tokenData length = {wopiTokenData?.Length ?? -1}");

            string actionURL=string.Empty;
            try
            {
                JObject data = JObject.Parse(wopiTokenData);
                actionURL = (string)data["actionUrl"];               
            }
            catch (Exception e)
            {
                Helper.log($"WopiHost > SetActionURL > parse exception {e.Message}.");
            }

            if (!string.IsNullOrEmpty(actionURL))
            {
                m_actionURL = actionURL;
                LogicContext.Session["action_url"] = actionURL;
                Helper.log($"WopiHost > access token and actionURL set. ActionUrl : {Environment.NewLine}{m_actionURL}");
            }
            else
            {
                Helper.log("WopiHost > actionURL not found from token data");
            }

            // Tests the field, not the local. When no URL was found, m_actionURL is still null on
            // this fresh page instance, so the method returns false.
            return m_actionURL != null;
        }
    }
}
