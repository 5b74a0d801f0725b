/*
 * Builds the metadata card URL for a hyperlink request. The vault goes after "?#", and the object
 * is given by GUID or by type and ID. The version, which defaults to "latest", appears in the
 * path. A missing vault or object raises a HyperlinkException. Hyperlink.doRedirect sends the
 * browser to the result.
 */
using System;
using System.Linq;
using System.Web;
using System.Text;
using BriviNor;
using PRIVITOR.Utils;
using BriviNor.Structs;
using PRIVITOR.RestHandlers;

namespace GARTANO
{
    public class ShowMetadata : Hyperlink
    {
        public static string vaultFormat = "?#{0}";
        public static string objectGUIDFormat = "/object/{0}";
        public static string versionFormat = "/{0}";
        public static string objectIDFormat = "/object/{0}/{1}/{2}";
        public static string latestVersion = "latest";
        private string objectGUID;
        private string vault;
        private string action;
        private string objectVersion;
        private string fileGUID;
        private string objectID;
        private string objectType;
        private string fileID;
        public override string RedirectLink { get { return hyperlinkConstants.ShowMetadataURL; } }
        private string objectGUIDStripped { get { return this.objectGUID.ToString().Replace("{", "").Replace("}", ""); } }
        private string vaultGUIDStripped { get { return this.vault.ToString().Replace("{", "").Replace("}", ""); } }
        public override string generateRedirectlink()
        {
            action = getParameter(hyperlinkConstants.Action);
            vault = getParameter(hyperlinkConstants.Vault);
            objectVersion = getParameter(hyperlinkConstants.ObjectVersion);
            objectGUID = getParameter(hyperlinkConstants.ObjectGUID);
            fileGUID = getParameter(hyperlinkConstants.FileGUID);
            objectType = getParameter(hyperlinkConstants.ObjectType);
            objectID = getParameter(hyperlinkConstants.ObjectID);
            fileID = getParameter(hyperlinkConstants.FileID);
           
            // Both a missing version and the "-1" marker become "latest".
            if(string.IsNullOrEmpty(objectVersion) || objectVersion == hyperlinkConstants.LatestObjectVersion)
                    objectVersion = latestVersion;

            StringBuilder sb = new StringBuilder(RedirectLink);

            if (!hasValidVault)
                throw Hyperlink.getHyperlinkException(hyperlinkConstants.Vault);

            sb.Append(String.Format(vaultFormat, vaultGUIDStripped));

            if (!String.IsNullOrEmpty(objectGUID))
            {
                sb.Append(String.Format(objectGUIDFormat, objectGUIDStripped));
            }
            else if (!String.IsNullOrEmpty(objectID) && !String.IsNullOrEmpty(objectType))
                {
                // Here the version is part of the object segment, so type 0 and ID 5 give
                // "/object/0/5/latest".
                sb.Append(String.Format(objectIDFormat, objectType, objectID, objectVersion));
                }
                else
                throw Hyperlink.getHyperlinkException(hyperlinkConstants.ObjectGUID + "/" + hyperlinkConstants.ObjectID + ", " + hyperlinkConstants.ObjectType);

            // The version is added only when objectID is empty, so vault "{AB}" and objectGUID
            // "{C1}" give "~/MetadataCard.aspx?#AB/object/C1/latest". When both objectGUID and
            // objectID are present, the GUID path is used and no version follows.
            if(string.IsNullOrEmpty(objectID))
                sb.Append(String.Format(versionFormat, objectVersion));

            return sb.ToString();
        }

    }
}
