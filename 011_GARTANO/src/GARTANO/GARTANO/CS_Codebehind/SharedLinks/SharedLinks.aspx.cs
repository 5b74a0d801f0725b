/*
 * Validates the access key and vault GUID from a shared-link query string, then fetches the shared
 * file's info. The public fields are filled with download and info URLs and a display title for
 * the page. Any failure in these steps is logged at Information level and leaves ErrorMessage set
 * to the localized invalid-link text.
 */
using BriviNor;
using MFilesAPI;
using PRIVITOR;
using PRIVITOR.RestHandlers;
using PRIVITOR.Utils;
using System.Configuration;
using System.Web;
using System;
using System.Web.UI;
using static PRIVITOR.Utils.Helper;

namespace GARTANO
{
    public partial class SharedLinks : System.Web.UI.Page
    {
        //used in JS
        public bool Minified;
        public string Extension = "";
        public string ErrorMessage = "";
        public string MFVersion = "";
        public string currentUrl = "";
        public string ShareTitle;
        // Flag used by js to set dowloadfile hidden control as true(1) or false(0)
        public bool canDownload;
        public bool canPreview;
        public BriviNor.Structs.SharedFileInfo sharedFileInfo;
        public string fileDowloadUrl = "";
        public string fileInfoUrl = "";
        public string SharedLinkInvalid = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            SharedLinkInvalid = I18n.GetString("SharedLinkInvalid");
            try
            {
                currentUrl = "REST/";

                Minified = ConfigurationManager.AppSettings["Minified"] == "true";
                MFVersion = ConfigurationManager.AppSettings["MFVersion"];
                this.Title = MivaLia.Options.Default.PageTitleWithVersion;

                string accessKey = Request.QueryString.Get("accesskey")  ;
                string vaultGuid =  Request.QueryString.Get("VaultGUID");

                // A key that HTML encoding would change, for example one containing < or &, is
                // rejected.
                if (accessKey != HttpUtility.HtmlEncode(accessKey))
                {
                    throw new Exception("Invalid access key: " + accessKey);
                }

                if (!string.IsNullOrEmpty(vaultGuid))
                {
                    Guid GUID;
                    // TryParse accepts the usual GUID layouts, and ToString writes the lowercase
                    // hyphenated form without braces, which is why braces are added next.
                    if (Guid.TryParse(vaultGuid, out GUID))
                    {
                        vaultGuid = GUID.ToString();
                    }
                    else
                    {
                        throw new Exception("Invalid vault GUID given: " + vaultGuid);
                    }
                }
                else
                {
                    throw new Exception("Invalid vault GUID given: " + vaultGuid);
                }

                //get vaultguid with {}
                if (!vaultGuid.StartsWith("{"))
                {
                    vaultGuid = "{" + vaultGuid;
                }
                if (!vaultGuid.EndsWith("}"))
                {
                    vaultGuid = vaultGuid + "}";
                }

                SharedLinksPublicHandlers sharedLinksPublicHandlers = RestHandler.Acquire<SharedLinksPublicHandlers>(Context);
                RestHandler.Acquire<ObjectHandler>(Context);

                if (!string.IsNullOrWhiteSpace(accessKey) && !string.IsNullOrWhiteSpace(vaultGuid))
                {
                    var sInfo = sharedLinksPublicHandlers.GetSharedFileInfo(vaultGuid, accessKey);
                    // Both URLs are relative to the REST/ prefix and share the path
                    // sharedlinks/vault/key, ending in content or sharedfileinfo respectively.
                    fileDowloadUrl = currentUrl + "sharedlinks/" + UrlEncode(vaultGuid) + "/" + UrlEncode(accessKey) + "/content";
                    fileInfoUrl = currentUrl + "sharedlinks/" + UrlEncode(vaultGuid) + "/" + UrlEncode(accessKey) + "/sharedfileinfo";
                    Extension = sInfo.Extension;
                    ShareTitle = sInfo.Title;
                    if (!string.IsNullOrEmpty(sInfo.Extension))
                    {
                        // A title Report with extension pdf becomes Report.pdf; with no extension
                        // the title is used as it is.
                        ShareTitle = string.Format("{0}.{1}", ShareTitle, sInfo.Extension);
                    }
                    // canDownload is set only after the file info was fetched without an error.
                    canDownload = true;
                }
                else
                {
                    throw new Exception(string.Format("Invalid link access key {0} or vault GUID {1}.", accessKey, vaultGuid));
                }
            }
            catch (Exception ex)
            {
                Helper.WriteToApplicationLog(Helper.FormatExceptionDetailsForEventLog(ex, "", ""), System.Diagnostics.EventLogEntryType.Information, true);
                // The exception details go only to the log; the page shows just the generic
                // message.
                ErrorMessage = SharedLinkInvalid;
            }
        }
    }
}
