/*
 * Turns hyperlink query parameters into a download URL under the open-file page.
 * generateRedirectlink reads each parameter through the base class and requires a vault. It then
 * requires an object, given by GUID or by type and ID, and a file, given by GUID or ID. A missing
 * part raises a HyperlinkException naming the expected parameters. Hyperlink.doRedirect then
 * executes the built URL.
 */
using System;
using System.Web;
using System.Text;

using System.Web.Security;
using System.Web.UI;
using PRIVITOR.Utils;
using PRIVITOR.RestHandlers;

using PRIVITOR;

namespace GARTANO
{
    public class DownloadFile : Hyperlink
    {
        private string vault;
        private string action;
        private string objectID;
        private string objectType;
        private string objectVersion;
        private string fileID;
        public static string vaultFormat = "?V={0}";
        public static string objectIDFormat = "/object/{0}/{1}/{2}";
        public static string objectGUIDFormat = "/object/{0}";
        public static string fileGuIDFormat = "/file/{0}";
        public static string versionOrFileIDFormat = "/{0}";
        /// <summary>
        /// Static, so every instance shares it; it holds the value read by the most recent
        /// generateRedirectlink call.
        /// </summary>
        public static string ShowOpenDialog;
        private string objectGUID;
        private string fileGUID;
        public override string RedirectLink{get { return hyperlinkConstants.DownloadURL; }}
        /// <summary>
        /// Braces are removed so a braced GUID fits the path, for example "{AB}" becomes "AB".
        /// </summary>
        private string objectGUIDStripped{get { return this.objectGUID.ToString().Replace("{", "").Replace("}", ""); }}
        private string vaultGUIDStripped{get { return this.vault.ToString().Replace("{", "").Replace("}", ""); }}
        private string fileGUIDStripped{get { return this.fileGUID.ToString().Replace("{", "").Replace("}", ""); }}
        public DownloadFile()
        {
            var queryString = HttpContext.Current.Request.QueryString;
        }
        public override string generateRedirectlink()
        {
            action = getParameter(hyperlinkConstants.Action);
            vault = getParameter(hyperlinkConstants.Vault);
            objectID = getParameter(hyperlinkConstants.ObjectID);
            objectType = getParameter(hyperlinkConstants.ObjectType);
            objectVersion = getParameter(hyperlinkConstants.ObjectVersion);
            fileID = getParameter(hyperlinkConstants.FileID);
            objectGUID = getParameter(hyperlinkConstants.ObjectGUID);
            fileGUID = getParameter(hyperlinkConstants.FileGUID);
            ShowOpenDialog = getParameter(hyperlinkConstants.ShowOpenDialog);
            // A missing version becomes "-1", the latest-version marker.
            if (String.IsNullOrEmpty(objectVersion))
                objectVersion = hyperlinkConstants.LatestObjectVersion;
            StringBuilder sb = new StringBuilder(RedirectLink);

            // Only the parameter's presence is checked; an empty vault value passes.
            if (!hasValidVault)
                throw Hyperlink.getHyperlinkException(hyperlinkConstants.Vault);

            sb.Append(String.Format(vaultFormat, vaultGUIDStripped));
            if (!String.IsNullOrEmpty(objectGUID))
            {
                sb.Append(String.Format(objectGUIDFormat, objectGUIDStripped));
            }
            else if (!String.IsNullOrEmpty(objectID) && !String.IsNullOrEmpty(objectType))
            {
                // Type, ID and version form the object segment, for example "/object/0/5/-1".
                sb.Append(String.Format(objectIDFormat, objectType, objectID, objectVersion));
            }
            else
                throw Hyperlink.getHyperlinkException(hyperlinkConstants.ObjectGUID + "/" + hyperlinkConstants.ObjectID + ", " + hyperlinkConstants.ObjectType);

            if (!String.IsNullOrEmpty(fileGUID))
            {
                sb.Append(String.Format(fileGuIDFormat, fileGUIDStripped));
            }
            else if (!String.IsNullOrEmpty(fileID))
            {
                sb.Append(String.Format(versionOrFileIDFormat, fileID));
            }
            else
                throw Hyperlink.getHyperlinkException(hyperlinkConstants.FileGUID + "/" + hyperlinkConstants.FileID);

            // The version always ends the path. So vault "{AB}", type 0, ID 5 and file 7 with no
            // version give "~/openfile.aspx?V=AB/object/0/5/-1/7/-1".
            sb.Append(String.Format(versionOrFileIDFormat, objectVersion));
            if (!string.IsNullOrEmpty(ShowOpenDialog))
                sb.Append("&showopendialog=" + ShowOpenDialog);


            return sb.ToString();
        }

    }
}
