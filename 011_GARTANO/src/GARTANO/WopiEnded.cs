/*
 * Handles a page request carrying a token in the 'select' request value. It reads the JSON stored
 * in application state under that token, passes the parsed object to
 * wopi.AddExistingVaultSessionIdAndVaultHeaders, and acquires a MivaLia.LogicContext. If the token
 * or its data is missing, the response becomes an empty 404. SessionRemovedCallback has the
 * CacheItemRemovedCallback signature and drops an application-state entry. WopiTitle reads the
 * application title from the shared context.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using PRIVITOR.Utils;
using System.Web.Security;
using System.Web.Caching;

using BriviNor;

namespace GARTANO
{
    public partial class WopiEnded : System.Web.UI.Page
    {
        /// <summary>
        /// The field is static, so it is shared by every request and page instance. Each Page_Load
        /// that finds token data overwrites it.
        /// </summary>
        public static MivaLia.LogicContext m_logicContext;

        protected void Page_Load(object sender, EventArgs e)
        {
            string accessToken = HttpContext.Current.Request["select"];

            Helper.log($"WopiEnded > Page_Load select='{Helper.ToStringMax(accessToken, 8)}",null);

            if (!string.IsNullOrEmpty(accessToken))
            {
                // Application state maps the token to its JSON text; an unknown token yields null
                // and falls through to the 404.
                string tokenData = (string)HttpContext.Current.Application[accessToken];

                if (!string.IsNullOrEmpty(tokenData))
                {
                    Newtonsoft.Json.Linq.JObject objectTokenData = Newtonsoft.Json.Linq.JObject.Parse(tokenData);
                    wopi.AddExistingVaultSessionIdAndVaultHeaders(objectTokenData);

                    m_logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);
                    Helper.log($"WopiEnded > Page_Load is logged to app : {m_logicContext.IsLoggedOnToApplication}");

                    // Cleanup of the token entry is queued, with 300 as the second argument, only
                    // for a logged-on context; otherwise the entry is left in place.
                    if (m_logicContext.IsLoggedOnToApplication )
                    { 
                       // Delete the token data.
                       AppStateDataCleaner.EnqueCleanup(accessToken, 300);
                    }
                    else
                    {
                        Helper.log("WopiEnded > Page_Load > not logged on!");
                    }

                    // Once token data was found, the page renders with this title whether or not
                    // the user is logged on; only missing data leads to the 404 below.
                    Title = "Office Online";
                    return;
                }
            }

            Helper.log("WopiEnded > Page_Load > token data not found!");
            HttpContext.Current.Response.StatusCode = 404;
            HttpContext.Current.Response.SuppressContent = true;
        }

        /// <summary>
        /// Matches the CacheItemRemovedCallback signature; value must be the string key of the
        /// application-state entry to remove.
        /// </summary>
        public static void SessionRemovedCallback(string key, object value, CacheItemRemovedReason reason)
        {
            try
            {
                Helper.log($"WopiEnded > SessionRemovedCallback Enter");

                string wopiFileId = (string)value;
                HttpContext.Current.Application.Remove(wopiFileId);

                Helper.log($"WopiEnded > SessionRemovedCallback > key : {wopiFileId}");
            }
            catch (Exception e)
            {
                // Any exception is caught and only logged, for example a failed cast or a null
                // HttpContext.Current.
                Helper.log($"WopiEnded > SessionRemovedCallback > exception: {e.Message}");
            }
        }


        /// <summary>
        /// Acquires the context on demand when no Page_Load has stored one, then returns its
        /// configured application title.
        /// </summary>
        protected string WopiTitle()
        {
            if (m_logicContext == null)
            {
                m_logicContext = MivaLia.LogicContext.Acquire(HttpContext.Current);
            }

            return m_logicContext.Options.ApplicationTitle;
        }
    }
}
