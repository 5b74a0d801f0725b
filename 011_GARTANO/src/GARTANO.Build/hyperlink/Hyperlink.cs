/*
 * Base machinery for hyperlink actions. hyperlinkConstants maps action names to subclass type
 * names and holds the query keys and target pages. Hyperlink reads the current request's query
 * string, lets a subclass build its target URL, adds any auth parameter and sends the user there.
 * HyperlinkException carries a localized message naming the missing or invalid parameter.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Collections.Specialized;
using BriviNor;

namespace GARTANO
{
    internal static class hyperlinkConstants
    {
        /// <summary>
        /// Values are full type names that Link creates through reflection. Keys are matched after
        /// lower-casing, so new keys must be lowercase.
        /// </summary>
        public static Dictionary<string, string> Actions = new Dictionary<string, string>
										{
                                            {"download", "GARTANO.DownloadFile"},
											{"showmetadata", "GARTANO.ShowMetadata"}
										};
        public static string Vault = "vault";
        public static string Action = "action";
        public static string ObjectID = "objectID";
        public static string ObjectType = "objectType";
        public static string ObjectVersion = "objectVersion";
        public static string FileID = "fileID";
        public static string FileGUID = "fileGUID";
        public static string ObjectGUID = "objectGUID";
        public static string LatestObjectVersion = "-1";
        public static string ShowOpenDialog = "showOpenDialog";
        public static string DownloadURL = "~/openfile.aspx";
        public static string ShowMetadataURL = "~/MetadataCard.aspx";
        public static string ErrorPage = "~/errorPage.aspx";
    }
    public abstract class Hyperlink
    {
        public abstract string RedirectLink {get;}
        public abstract string generateRedirectlink();
        public static HyperlinkException getHyperlinkException(String info)
        {
            return new HyperlinkException(String.Format(I18n.GetString("Hyperlink.Error"), info));
        }
        /// <summary>
        /// A missing key yields an empty string, never null, so callers test with IsNullOrEmpty.
        /// </summary>
        protected string getParameter(string key)
        {

            string result;
            if (parameterCollection[key] != null)
            {
                result = parameterCollection[key];
            }
            else
            {
                result = String.Empty;
            }
            return result;


        }
        public void doRedirect()
        {
            string generatedLink = this.generateRedirectlink();
            var auth = getParameter("auth");
            if (!String.IsNullOrEmpty(auth))
            {
                generatedLink += "&auth=" + auth;
            }

            // The metadata card is reached by a client redirect, finished with CompleteRequest
            // instead of ending the response. Other actions run the target page inside this
            // request through Server.Execute.
            string type = parameterCollection[hyperlinkConstants.Action];
            if (type != null && type.ToLower() == "showmetadata")
            {
                HttpContext.Current.Response.Redirect(generatedLink, false);
                HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
            else
            {
                HttpContext.Current.Server.Execute(generatedLink, false);
            }
        }

        public NameValueCollection parameterCollection
        {
            get
            {
                return HttpContext.Current.Request.QueryString;
            }
        }
        public bool hasValidVault
        {
            get
            {
                // Checks presence only; "vault=" with no value counts as valid.
                return parameterCollection[hyperlinkConstants.Vault] != null;
            }
        }
        public bool hasValidAction
        {
            get
            {
                var type = parameterCollection[hyperlinkConstants.Action];
                // The action is matched as given, without lower-casing.
                return type != null && hyperlinkConstants.Actions.ContainsKey(type);
            }
        }
        public Dictionary<String, bool> actions = new Dictionary<String, bool>();

    }
    public class HyperlinkException : Exception
    {
        public HyperlinkException(String message)
            : base(message)
        {
        }
    }
}
