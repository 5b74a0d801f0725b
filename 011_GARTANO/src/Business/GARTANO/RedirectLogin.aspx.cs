/*
 * Page_Load sets public fields for the page to read: the minified flag comes from configuration
 * but a "minifiedJs" request value of "true" or "false" overrides it. The redirect string is
 * rebuilt from the query string as "url=" plus the encoded url, followed by any extra parameters
 * from Helper.
 */
using PRIVITOR.Utils;
using System;
using System.Configuration;
using System.Web;
using System.Web.UI;
namespace GARTANO
{
    /// <summary>
    /// This class is to get the redirect user and base url for web assistant application
    /// </summary>
    public partial class RedirectLogin : System.Web.UI.Page
    {

        protected bool IsAllCharactersEncodeEnabled;
        /// <summary>
        /// To set parameters redirectURL with UriEncoded value and BaseURL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // TryParse leaves this false when the setting is missing or unparsable.
            Boolean.TryParse(ConfigurationManager.AppSettings["EncodeAllCharacters"], out IsAllCharactersEncodeEnabled);
            // The comparison is case-sensitive, so "True" does not enable it.
            minified = ConfigurationManager.AppSettings["Minified"] == "true";

            // Any other value, including none, keeps the configured flag.
            var minifiedJs = Request["minifiedJs"];
            if (minifiedJs == "true")
                minified = true;
            else if (minifiedJs == "false")
                minified = false;

            redirectURLWithUriEncodedValue = Request.QueryString.ToString();

            // An empty query string leaves this field empty.
            if (!string.IsNullOrEmpty(redirectURLWithUriEncodedValue.Trim()))
            {

                string extraText = Helper.GetRedirectableParamsForURL(Request, true);
                string redirectURL = Request.QueryString["url"];

                redirectURL = "url=" + Helper.UrlEncode(redirectURL);

                // The extra parameters are appended with "&" only when there are any.
                if (string.IsNullOrEmpty(extraText))
                    redirectURLWithUriEncodedValue = redirectURL;
                else
                    redirectURLWithUriEncodedValue = string.Format("{0}&{1}", redirectURL, extraText);

            }
        }
        public string redirectURLWithUriEncodedValue = "";
        public bool minified;
    }
}
