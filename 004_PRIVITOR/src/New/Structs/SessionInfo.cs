/*
 * Copies the current user's session details from the MFilesAPI session object into public fields.
 * The converting constructor fills only some of them; the rest keep their defaults until other
 * code sets them.
 */
using MFilesAPI;
using System.ComponentModel;

namespace BriviNor.Structs
{
    public class SessionInfo
    {
        /// <summary>
        /// DefaultValue only annotates the field for tools that read it. It does not assign
        /// anything; bool fields start false anyway.
        /// </summary>
        [DefaultValue(false)]
        public bool LicenseAllowsModifications;
        [DefaultValue(false)]
        public bool HasFullControlOfVault;
        [DefaultValue(false)]
        public bool IsAdminUser;
        public string AccountName;
        public string LoginHint;
        public MFACLMode ACLMode;
        public MFAuthType AuthenticationType;
        public bool CanCreateobjects;
        public bool CanForceUndoCheckout;
        public bool CanManageCommonUISettings;
        public bool CanManageTraditionalFolders;
        public bool CanManageCommonViews;
        public bool CanMaterializeViews;
        public bool CanSeeAllObjects;
        public bool CanSeeDeletedObjects;
        public bool InternalUser;
        public int UserID;
        public string FullName;
        public bool isReadOnlyLicense;
        /// <summary>
        /// Holds the MFilesAPI capabilities object itself, not the BriviNor.Structs wrapper of the
        /// same name.
        /// </summary>
        public MFilesAPI.ServerVaultCapabilities ServerVaultCapabilities;
        [DefaultValue(false)]
        public bool AutomaticMetadataEnabled;
        [DefaultValue(false)]
        public bool CanDestroyObjects;

        public SessionInfo()
        {
            //Default constructor            
        }

        /// <summary>
        /// A null argument throws NullReferenceException on the first read. HasFullControlOfVault,
        /// IsAdminUser, FullName, isReadOnlyLicense and CanDestroyObjects are not set here, so they
        /// stay false or null.
        /// </summary>
        public SessionInfo(MFilesAPI.SessionInfo sessinfo)
        {
            AccountName = sessinfo.AccountName;
            LoginHint = sessinfo.LoginHint;
            ACLMode = sessinfo.ACLMode;
            AuthenticationType = sessinfo.AuthenticationType;

            CanCreateobjects = sessinfo.CanCreateObjects;
            CanForceUndoCheckout = sessinfo.CanForceUndoCheckout;
            CanManageCommonUISettings = sessinfo.CanManageCommonUISettings;
            CanManageCommonViews = sessinfo.CanManageCommonViews;
            CanManageTraditionalFolders = sessinfo.CanManageTraditionalFolders;
            CanMaterializeViews = sessinfo.CanMaterializeViews;
            CanSeeAllObjects = sessinfo.CanSeeAllObjects;
            CanSeeDeletedObjects = sessinfo.CanSeeDeletedObjects;
            InternalUser = sessinfo.InternalUser;
            UserID = sessinfo.UserID;
            LicenseAllowsModifications = sessinfo.LicenseAllowsModifications;
            AutomaticMetadataEnabled = sessinfo.AutomaticMetadataEnabled;
            ServerVaultCapabilities = sessinfo.ServerVaultCapabilities;
        }
    }
}
