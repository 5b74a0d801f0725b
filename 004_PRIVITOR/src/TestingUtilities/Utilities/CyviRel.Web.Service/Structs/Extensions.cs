/*
 * Shared enums and WOPI header names for the web service; they carry no behaviour, so their
 * numeric values and header strings are what other code matches against.
 */
using MFilesAPI;
using BriviNor.Structs.Input;

namespace BriviNor.Structs
{
    /// <summary>
    /// The Flags attribute allows combining values: 1 | 2 gives 3, which groups both by object type
    /// and by views and folders, and 0 means no grouping.
    /// </summary>
    [System.Flags]
    public enum GroupingInfo
    {
        GroupingInfoNone = 0,
        GroupingInfoGroupObjectsByObjectType = 1,
        GroupingInfoGroupViewsAndFolders = 2
    }
    public enum MFCheckOutStatus
    {
        CheckedIn = 0,
        /// <summary>
        /// Implicit numbering continues from CheckedIn, so CheckedOut is 1 and
        /// CheckedOutToCurrentUser is 2.
        /// </summary>
        CheckedOut,
        CheckedOutToCurrentUser,
    }
    public enum ObjectTemplateSelectorItemType
    {
        Template,
        BlankFile,
        BlankObject,
    }
    public enum PinboardItemType
    {
        /// <summary>
        /// Numbering starts at 1, so a default PinboardItemType value of 0 matches no named member.
        /// </summary>
        PinboardItemTypeObjectVersion = 1,
        PinboardItemTypeUnmanagedObjectVersion = 2,
        PinboardItemTypeFolder = 3,
    }
    public enum RequestType
    {
        /// <summary>
        /// Values run from 0 in declaration order, so inserting a member anywhere but the end
        /// renumbers every later one.
        /// </summary>
        None,
        CheckFileInfo,
        PutRelativeFile,
        CreateChildFile,
        Lock,
        Unlock,
        RefreshLock,
        UnlockAndRelock,
        ExecuteCobaltRequest,
        DeleteFile,
        ReadSecureStore,
        GetRestrictedLink,
        RevokeRestrictedLink,
        GetShareUrl,
        CheckFolderInfo,
        GetFile,
        PutFile,
        CheckEcosystem,
        GetEcosystem,
        GetRootContainer,
        CheckContainerInfo,
        EnumerateChildContainers,
        EnumerateAncestorsForContainer,
        EnumerateAncestorsForFile,
        Bootstrap,
        GetNewAccessToken,
        Invalid,
        EnumerateAncestors,
        GetConversionStatus,
        GetLockResource,
        ChangeFileName,
        ExecuteFileConversion,
        ExecuteGetSharedUrl,
        ExecuteRestrictedLink
    }
    public static class WopiHeaders
    {
        /// <summary>
        /// This constant holds the X-WOPI-Override header name, even though the constant is named
        /// for the request type.
        /// </summary>
        public const string X_WOPI_RequestType = "X-WOPI-Override";
        public const string X_WOPI_Lock = "X-WOPI-Lock";
        public const string X_WOPI_OldLock = "X-WOPI-OldLock";
        public const string X_WOPI_LockFailureReason = "X-WOPI-LockFailureReason";
        public const string SuggestedTarget = "X-WOPI-SuggestedTarget";
        public const string RelativeTarget = "X-WOPI-RelativeTarget";
        public const string OverwriteRelativeTarget = "X-WOPI-OverwriteRelativeTarget";
        public const string SessionContext = "X-WOPI-SessionContext";
        public const string FileExtensionFilterList = "X-WOPI-FileExtensionFilterList";
        public const string ValidRelativeTarget = "X-WOPI-ValidRelativeTarget";
        public const string EcosystemOperation = "X-WOPI-EcosystemOperation";
        public const string X_WOPI_WopiSrc = "X-WOPI-WopiSrc";
        public const string X_WOPI_ItemVersion = "X-WOPI-ItemVersion";
    }
}
