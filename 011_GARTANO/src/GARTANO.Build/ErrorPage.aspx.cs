/*
 * Shows the pending error that other pages stored, then clears it so it appears only once. An
 * application-wide error is checked first, then a session error. With neither, the session is
 * abandoned and the session-not-established text is shown. For ordinary exceptions, a fresh
 * reference GUID is logged with the exception and shown to the user in place of the error text.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Diagnostics;
using PRIVITOR.Utils;
using BriviNor;
using PRIVITOR;

namespace GARTANO
{
    public partial class ErrorPage : Page
    {
        protected HtmlHead Head1;
        protected HtmlGenericControl message;
        protected HtmlGenericControl errorDiv;
        protected HtmlGenericControl messageDiv;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Application["error"] != null)
            {

                // A culture lookup failure maps to the session text; every other application-level
                // error is reported as an invalid vault ID.
                if (Application["error"] is CultureNotFoundException)
                {
                    errorDiv.InnerText = I18n.GetString("SessionNotEstablished");
                }
                else
                {
                    errorDiv.InnerText = I18n.GetString("Login.InvalidVaultIDInUrl");
                }
                Application["error"] = null;
            }
            else if (Session["error"] != null)
            {

                var displayError = Session["error"].ToString();
                // Non-exception values and access-denied exceptions are shown through ToString as
                // they are.
                if (Session["error"] is Exception && !(Session["error"] is UnauthorizedAccessException))
                {
                    var ex = Session["error"] as Exception;
                    var errorReference = Guid.NewGuid();
                    var errorGuidString = string.Empty;
                    // Web access exceptions are not logged and get no reference, so errorDiv ends
                    // up empty while the message element shows their text.
                    if (!(ex is WebAccessException || ex is PRIVITOR.WebAccessException))
                    {
                        errorGuidString = I18n.GetString("Alerts.ErrorReference") + " " + errorReference;
                        var logType = default(EventLogEntryType);
                        // Hyperlink and not-implemented errors are logged as warnings; all others
                        // are logged as errors.
                        if (Session["error"] is HyperlinkException || Session["error"] is NotImplementedException)
                        {
                            logType = EventLogEntryType.Warning;
                        }
                        else
                        {
                            logType = EventLogEntryType.Error;
                        }
                        Helper.WriteToApplicationLog(string.Format("Exception in CyviRel Web:\n\n{0}\n\n", errorGuidString) + ex, logType, true, errorGuidString);
                    }
                    message.InnerText = ex.Message;
                    displayError = errorGuidString;
                }
                errorDiv.InnerText = displayError;
                Session["error"] = null;
            }
            else
            {
                Session.Abandon();
                Server.ClearError();
                errorDiv.InnerText = I18n.GetString("SessionNotEstablished");

            }
        }
    }
}
