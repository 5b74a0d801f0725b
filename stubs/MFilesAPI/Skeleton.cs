// Stand-in for the document server's COM API (MFilesAPI): generated skeleton of the called members (being filled).
using System;
using System.Collections;
using System.Collections.Generic;

namespace MFilesAPI
{
	public class AccessControlEntry
	{
		public MFPermission ChangePermissionsPermission { get; set; }
		public MFPermission DeletePermission { get; set; }
		public MFPermission EditPermission { get; set; }
		public bool IsGroup { get; set; }
		public MFPermission ReadPermission { get; set; }
		public int UserOrGroupID { get; set; }
	}
	public class AccessControlEntryContainer
	{
		public AccessControlEntryData At(AccessControlEntryKey a0) { throw new NotImplementedException(); }
		public IEnumerable<AccessControlEntryKey> GetKeys() { throw new NotImplementedException(); }
	}
	public class AccessControlEntryData
	{
		public MFPermission ChangePermissionsPermission { get; set; }
		public MFPermission DeletePermission { get; set; }
		public MFPermission EditPermission { get; set; }
		public MFPermission ReadPermission { get; set; }
	}
	public class AccessControlEntryKey
	{
		public IEnumerable<UserOrUserGroupID> GetResolvedPseudoUserOrGroupIDs() { throw new NotImplementedException(); }
		public bool HasConcreteUserOrGroupID { get; set; }
		public bool IsGroup { get; set; }
		public bool IsPseudoUser { get; set; }
		public int UserOrGroupID { get; set; }
	}
	public class AccessControlList
	{
		public void Add(int a0, AccessControlEntry a1) { throw new NotImplementedException(); }
		public AccessControlListComponentContainer AutomaticComponents { get; set; }
		public int CheckedOutToUserID { get; set; }
		public AccessControlListComponent CustomComponent { get; set; }
		public bool EqualTo(AccessControlList a0) { throw new NotImplementedException(); }
		public bool HasCheckedOutToUserID { get; set; }
		public bool IsFullyAuthoritative { get; set; }
	}
	public class AccessControlListComponent
	{
		public AccessControlEntryContainer AccessControlEntries { get; set; }
		public bool CanDeactivate { get; set; }
		public int CurrentUserBinding { get; set; }
		public bool HasCurrentUser { get; set; }
		public bool HasCurrentUserBinding { get; set; }
		public bool HasNamedACLLink { get; set; }
		public bool HasPseudoUsers { get; set; }
		public bool IsActive { get; set; }
		public int NamedACLLink { get; set; }
	}
	public class AccessControlListComponentContainer
	{
		public object At(AccessControlListComponentKey a0) { throw new NotImplementedException(); }
		public int Count { get; set; }
		public IEnumerable<AccessControlListComponentKey> GetKeys() { throw new NotImplementedException(); }
	}
	public class AccessControlListComponentKey
	{

	}
	public class AssignmentClassInfo
	{
		public object ApprovalAssignmentClassInfo { get; set; }
		public object AssignmentType { get; set; }
		public object TaskAssignmentClassInfo { get; set; }
	}
	public class AssociatedPropertyDef
	{
		public int PropertyDef { get; set; }
		public bool Required { get; set; }
	}
	public class AssociatedPropertyDefs
	{

	}
	public class AuthenticationResult
	{
		public object Intermediate { get; set; }
		public object ServerFinal { get; set; }
	}
	public class AutomaticMetadataResult
	{
		public object PropertyValueSuggestions { get; set; }
	}
	public class AutomaticPermissions
	{
		public bool IsBasedOnObjectACL { get; set; }
		public bool IsDefault { get; set; }
		public NamedACL NamedACL { get; set; }
	}
	public class ClassGroup
	{
		public IEnumerable<int> Members { get; set; }
		public string Name { get; set; }
	}
	public class ClassGroups
	{

	}
	public class ClientCapabilities
	{
		public bool PropertyDefSearchabilitySupported { get; set; }
		public bool UnknownFileSizeSupported { get; set; }
		public bool UnmanagedObjectsSupported { get; set; }
	}
	public class ConnectionData
	{
		public bool AllowAnonymousConnection { get; set; }
		public bool AllowUsingAuthenticationPlugins { get; set; }
		public ClientCapabilities ClientCapabilities { get; set; }
		public bool ClientCertificateValidated { get; set; }
		public string ClientCulture { get; set; }
		public string ClientDeviceToken { get; set; }
		public MFClientType ClientType { get; set; }
		public bool EncryptedConnection { get; set; }
		public string Endpoint { get; set; }
		public string LocalComputerName { get; set; }
		public string LogicalTargetServer { get; set; }
		public string NetworkAddress { get; set; }
		public string ProtocolSequence { get; set; }
		public TimeZoneInformation TimeZone { get; set; }
	}
	public class EmbeddedMetadataProperties
	{
		public NamedValues GetPropertiesForEmbeddedMetadataUpdate(object a0) { throw new NotImplementedException(); }
	}
	public class Expression
	{
		public MFDataFunction DataPropertyValueDataFunction { get; set; }
		public int DataPropertyValuePropertyDef { get; set; }
		public MFDataFunction DataStatusValueDataFunction { get; set; }
		public MFStatusType DataStatusValueType { get; set; }
		public object DataTypedValueDataFunction { get; set; }
		public int DataTypedValueValueList { get; set; }
		public object GetWholeExpressionAsIndirectionLevels() { throw new NotImplementedException(); }
		public PropertyDefOrObjectTypes IndirectionLevels { get; set; }
		public void SetPropertyValueExpression(int a0, MFParentChildBehavior a1, object a2) { throw new NotImplementedException(); }
		public void SetStatusValueExpression(MFStatusType a0, object a1) { throw new NotImplementedException(); }
		public void SetTypedValueExpression(object a0, object a1, object a2, object a3) { throw new NotImplementedException(); }
		public void SetValueListItemExpression(MFValueListItemPropertyDef a0, MFParentChildBehavior a1) { throw new NotImplementedException(); }
		public object Type { get; set; }
	}
	public class ExpressionClass : Expression
	{

	}
	public class ExpressionEx
	{
		public Expression Expression { get; set; }
		public object NULLFolderName { get; set; }
	}
	public class ExtensionAuthenticationResponse
	{
		public object AuthenticationData { get; set; }
		public string ConfigurationName { get; set; }
		public bool HasValidAuthenticationData() { throw new NotImplementedException(); }
		public object Output { get; set; }
	}
	public class ExtensionAuthenticationResponseClass : ExtensionAuthenticationResponse
	{

	}
	public class ExtensionAuthenticationStatus
	{
		public string AccountName { get; set; }
		public MFExtensionAuthenticationSpecialUserType ExtensionAuthenticationSpecialUserType { get; set; }
		public string TargetID { get; set; }
		public int UserID { get; set; }
	}
	public class ExtensionAuthenticationStatuses
	{

	}
	public class ExtensionAuthenticationTarget
	{
		public string DisplayName { get; set; }
		public string ID { get; set; }
		public string IconID { get; set; }
		public IEnumerable<PluginInfo> PluginInfos { get; set; }
		public bool RequiresUserSpecificAuthentication { get; set; }
	}
	public class ExtensionAuthenticationTargets
	{

	}
	public class ExternalView
	{
		public string DisplayName { get; set; }
		public string ExternalRepositoryName { get; set; }
		public string ID { get; set; }
		public string IconID { get; set; }
		public ObjectVersion ObjectData { get; set; }
	}
	public class ExternalViewID
	{
		public string ExternalRepositoryName { get; set; }
		public string ID { get; set; }
	}
	public class FileDownloadSession
	{
		public int DownloadID { get; set; }
		public long FileSize { get; set; }
	}
	public class FileInformation
	{
		public void ExtractFromFile(string a0) { throw new NotImplementedException(); }
		public object FileType { get; set; }
	}
	public class FileInformationClass : FileInformation
	{

	}
	public class FileVer
	{
		public string ExternalRepositoryFileID { get; set; }
		public string ExternalRepositoryFileVersionID { get; set; }
		public int ID { get; set; }
		public void SetLatestExternalRepositoryFileVersion(object a0) { throw new NotImplementedException(); }
		public void SetLatestVersion(object a0) { throw new NotImplementedException(); }
		public void SetSpecificExternalRepositoryFileVersion(object a0, string a1, int a2) { throw new NotImplementedException(); }
		public void SetSpecificVersion(object a0, int a1) { throw new NotImplementedException(); }
		public MFFileVerVersionType Type { get; set; }
		public int Version { get; set; }
	}
	public class FileVerClass : FileVer
	{

	}
	public class FileVers
	{

	}
	public class FolderContentItem
	{
		public ExternalView ExternalView { get; set; }
		public MFFolderContentItemType FolderContentItemType { get; set; }
		public ObjectVersion ObjectVersion { get; set; }
		public TypedValue PropertyFolder { get; set; }
		public Lookup TraditionalFolder { get; set; }
		public View View { get; set; }
	}
	public class FolderContentItems
	{
		public int Count { get; set; }
		public bool MoreResults { get; set; }
	}
	public class FolderData
	{
		public ExternalView ExternalView { get; set; }
		public IEnumerable<FolderDef> FolderLocation { get; set; }
		public MFFolderDefType FolderType { get; set; }
		public View View { get; set; }
	}
	public class FolderDef
	{
		public ExternalViewID ExternalFolder { get; set; }
		public MFFolderDefType FolderDefType { get; set; }
		public TypedValue PropertyFolder { get; set; }
		public void SetSearchDef(SearchDef a0) { throw new NotImplementedException(); }
		public long? TraditionalFolder { get; set; }
		public long? View { get; set; }
	}
	public class FolderDefs
	{
		public void Add(int a0, FolderDef a1) { throw new NotImplementedException(); }
		public int Count { get; set; }
		public void FromJSON(string a0, MFilesVersion a1) { throw new NotImplementedException(); }
		public object ToJSON(MFilesVersion a0) { throw new NotImplementedException(); }
	}
	public class FolderDefsClass : FolderDefs
	{
		public void Add(int a0, object a1) { throw new NotImplementedException(); }
	}
	public class FolderID
	{
		public ExternalViewID ExternalViewID { get; set; }
		public MFFolderDefType FolderType { get; set; }
		public int ViewID { get; set; }
	}
	public class FolderListingColumn
	{
		public MFFolderListingColumnFlags Flags { get; set; }
		public long ID { get; set; }
		public string Name { get; set; }
		public int Position { get; set; }
		public bool Visible { get; set; }
		public int Width { get; set; }
	}
	public class FolderListingColumnSorting
	{
		public int ID { get; set; }
		public int Index { get; set; }
		public bool SortAscending { get; set; }
	}
	public class FolderListingColumnSortingClass : FolderListingColumnSorting
	{
		public int ID { get; set; }
		public int Index { get; set; }
		public bool SortAscending { get; set; }
	}
	public class FolderListingColumnSortings
	{
		public void Add(int a0, FolderListingColumnSortingClass a1) { throw new NotImplementedException(); }
	}
	public class FolderListingUIState
	{
		public IEnumerable<FolderListingColumnSorting> ColumnSortings { get; set; }
		public IEnumerable<FolderListingColumn> Columns { get; set; }
	}
	public class FolderUIState
	{
		public bool BottomPaneBarMinimized { get; set; }
		public bool HitHighlightingEnabled { get; set; }
		public object ListingUIState { get; set; }
		public bool MetadataEditorInRightPane { get; set; }
		public int RelativeBottomPaneHeight { get; set; }
		public int RelativeRightPaneWidth { get; set; }
		public bool RightPaneBarMinimized { get; set; }
		public bool ShowBottomPaneBar { get; set; }
		public bool ShowRightPaneBar { get; set; }
	}
	public interface IClientCapabilities
	{

	}
	public class IDs
	{
		public void Add(int a0, int a1) { throw new NotImplementedException(); }
	}
	public class IDsClass : IDs
	{
		public void Add(int a0, object a1) { throw new NotImplementedException(); }
	}
	public interface ILicenseStatus
	{

	}
	public interface IMFilesServerApplication
	{
		void Disconnect();
	}
	public interface IObjOrFileVer
	{
		FileVer FileVer { get; set; }
		ObjVer ObjVer { get; set; }
	}
	public interface IObjectFile
	{
		object Extension { get; set; }
		FileVer FileVer { get; set; }
		string GetNameForFileSystem();
		object LastWriteTimeUtc { get; set; }
	}
	public interface IVault
	{
		object GetGUID();
		void LogOutSilent();
	}
	public class KeyNamePair
	{
		public object Key { get; set; }
		public string Name { get; set; }
	}
	public class KeyNamePairs
	{

	}
	public class LicenseStatus
	{
		public int EvaluationDaysLeft { get; set; }
		public bool EvaluationMode { get; set; }
		public bool Expired { get; set; }
		public int NumOfConcurrentUserLicenses { get; set; }
		public int NumOfNamedUserLicenses { get; set; }
		public int NumOfReadonlyLicenses { get; set; }
		public string SerialNumber { get; set; }
	}
	public class LoginAccount
	{
		public object AccountName { get; set; }
		public object AccountType { get; set; }
		public string DomainName { get; set; }
		public string EmailAddress { get; set; }
		public object Enabled { get; set; }
		public string FullName { get; set; }
		public object LicenseType { get; set; }
		public string UserName { get; set; }
	}
	public class Lookup
	{
		public bool Deleted { get; set; }
		public string ExternalRepositoryIconID { get; set; }
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public string GetFormattedDisplayValue(bool a0, bool a1, bool a2) { throw new NotImplementedException(); }
		public bool Hidden { get; set; }
		public int Item { get; set; }
		public MFSpecialObjectFlag ObjectFlags { get; set; }
		public int? ObjectType { get; set; }
		public int Version { get; set; }
		public object VersionEx { get; set; }
	}
	public class LookupClass : Lookup
	{
		public string DisplayValue { get; set; }
		public string ExternalRepositoryIconID { get; set; }
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public int Item { get; set; }
		public MFSpecialObjectFlag ObjectFlags { get; set; }
		public int ObjectType { get; set; }
		public int Version { get; set; }
		public object VersionEx { get; set; }
	}
	public class Lookups
	{
		public void Add(int a0, Lookup a1) { throw new NotImplementedException(); }
		public object Count { get; set; }
		public int GetLookupIndexByItem(int a0) { throw new NotImplementedException(); }
		public void Remove(int a0) { throw new NotImplementedException(); }
	}
	public class LookupsClass : Lookups
	{
		public void Add(int a0, Lookup a1) { throw new NotImplementedException(); }
	}
	public enum MFACLMode
	{

	}
	public enum MFAdditionalClassInfoType
	{
		MFAdditionalClassInfoTypeAssignment,
	}
	public enum MFApplicationLicenseStatus
	{
		MFApplicationLicenseStatusGracePeriod,
		MFApplicationLicenseStatusValid,
	}
	public enum MFAssignmentType
	{
		MFAssignmentTypeApprovalRequests,
		MFAssignmentTypeNone,
		MFAssignmentTypeTasks,
	}
	public enum MFAuthType
	{
		MFAuthTypeLoggedOnWindowsUser,
		MFAuthTypeSpecificMFilesUser,
		MFAuthTypeSpecificWindowsUser,
		MFAuthTypeUnknown,
	}
	public enum MFAutomaticValueType
	{
		MFAutomaticValueTypeNone,
	}
	public enum MFBuiltInObjectType
	{
		MFBuiltInObjectTypeAssignment,
		MFBuiltInObjectTypeDocument,
	}
	public enum MFBuiltInPropertyDef
	{
		MFBuiltInPropertyDefAdditionalClasses,
		MFBuiltInPropertyDefAssignedTo,
		MFBuiltInPropertyDefClass,
		MFBuiltInPropertyDefCreatedBy,
		MFBuiltInPropertyDefIsTemplate,
		MFBuiltInPropertyDefMarkedAsComplete,
		MFBuiltInPropertyDefMarkedAsRejected,
		MFBuiltInPropertyDefNameOrTitle,
		MFBuiltInPropertyDefSingleFile,
		MFBuiltInPropertyDefSingleFileObject,
		MFBuiltInPropertyDefState,
		MFBuiltInPropertyDefVersionComment,
		MFBuiltInPropertyDefWorkflow,
	}
	public enum MFBuiltInValueList
	{
		MFBuiltInValueListClasses,
		MFBuiltInValueListUsers,
	}
	public enum MFBuiltInView
	{
		MFBuiltInViewAssignedToMe,
		MFBuiltInViewCheckedOutToCurrentUser,
		MFBuiltInViewFavorites,
		MFBuiltInViewInbox,
		MFBuiltInViewRecentlyAccessedByMe,
	}
	public enum MFClientType
	{

	}
	public enum MFConditionType
	{
		MFConditionTypeContains,
		MFConditionTypeDoesNotContain,
		MFConditionTypeDoesNotMatchWildcardPattern,
		MFConditionTypeDoesNotStartWith,
		MFConditionTypeEqual,
		MFConditionTypeGreaterThan,
		MFConditionTypeGreaterThanOrEqual,
		MFConditionTypeLessThan,
		MFConditionTypeLessThanOrEqual,
		MFConditionTypeMatchesWildcardPattern,
		MFConditionTypeNotEqual,
		MFConditionTypeStartsWith,
	}
	public enum MFContentType
	{
		MFContentTypeNoContent,
	}
	public enum MFDataFunction
	{
		MFDataFunctionDaysFrom,
		MFDataFunctionDaysTo,
		MFDataFunctionFirstCharAlphabetically,
		MFDataFunctionFirstCharIgnoreSpacesAlphabetically,
		MFDataFunctionMonth,
		MFDataFunctionNoFunction,
		MFDataFunctionNone,
		MFDataFunctionNoOp,
		MFDataFunctionYearAndMonth,
	}
	public enum MFDataType
	{
		MFDatatypeBoolean,
		MFDatatypeDate,
		MFDatatypeFILETIME,
		MFDatatypeFloating,
		MFDatatypeInteger,
		MFDatatypeInteger64,
		MFDatatypeLookup,
		MFDataTypeLookup,
		MFDatatypeMultiLineText,
		MFDatatypeMultiSelectLookup,
		MFDataTypeMultiSelectLookup,
		MFDatatypeText,
		MFDatatypeTime,
		MFDatatypeTimestamp,
	}
	public enum MFDependencyRelation
	{

	}
	public enum MFExtensionAuthenticationSpecialUserType
	{

	}
	public enum MFExternalDBRefreshType
	{
		MFExternalDBRefreshTypeFull,
		MFExternalDBRefreshTypeNone,
		MFExternalDBRefreshTypeQuick,
	}
	public enum MFFileFormat
	{
		MFFileFormatDisplayPDFOnly,
		MFFileFormatNative,
		MFFileFormatPDF,
	}
	public enum MFFileInformationType
	{
		MFFileInformationNoExtraction,
		MFFileInformationTypeEmailMessage,
	}
	public enum MFFileVerVersionType
	{
		MFFileVerVersionTypeLatest,
		MFFileVerVersionTypeSpecific,
		MFFileVerVersionTypeUninitialized,
	}
	public enum MFFolderColumnId
	{

	}
	public enum MFFolderContentItemType
	{
		MFFolderContentItemTypeExternalView,
		MFFolderContentItemTypeObjectVersion,
		MFFolderContentItemTypePropertyFolder,
		MFFolderContentItemTypeTraditionalFolder,
		MFFolderContentItemTypeUnknown,
		MFFolderContentItemTypeViewFolder,
	}
	public enum MFFolderDefType
	{
		MFFolderDefTypeExternalView,
		MFFolderDefTypePropertyFolder,
		MFFolderDefTypeSearchResults,
		MFFolderDefTypeTraditionalFolder,
		MFFolderDefTypeViewFolder,
	}
	public enum MFFolderListingColumnFlags
	{

	}
	public enum MFFolderListingItemGroupingMode
	{

	}
	public enum MFFolderListingViewMode
	{

	}
	public enum MFFolderUIStateLocationType
	{
		MFFolderUIStateLocationTypeBaseRoot,
		MFFolderUIStateLocationTypeCollectionMemberView,
		MFFolderUIStateLocationTypeHistoryView,
		MFFolderUIStateLocationTypeRelationships,
		MFFolderUIStateLocationTypeRelationshipView,
		MFFolderUIStateLocationTypeSearch,
	}
	public enum MFFullTextSearchFlags
	{
		MFFullTextSearchFlagAnyWords,
		MFFullTextSearchFlagFileName,
		MFFullTextSearchFlagNameValue,
		MFFullTextSearchFlagNormalQuickSearch,
	}
	public enum MFLatestSpecificBehavior
	{

	}
	public enum MFLicenseType
	{
		MFLicenseTypeNone,
	}
	public enum MFLoginAccountType
	{
		MFLoginAccountTypeMFiles,
		MFLoginAccountTypeWindows,
	}
	public enum MFMetadataStructureItem
	{
		MFMetadataStructureItemClass,
		MFMetadataStructureItemNone,
		MFMetadataStructureItemObjectType,
		MFMetadataStructureItemPropertyDef,
		MFMetadataStructureItemState,
		MFMetadataStructureItemStateTransition,
		MFMetadataStructureItemValueList,
		MFMetadataStructureItemWorkflow,
	}
	public enum MFMetadataSyncFormat
	{
		MFMetadataSyncFormatExcel,
		MFMetadataSyncFormatWord,
	}
	public enum MFNamedValueType
	{
		MFAdminConfiguration,
		MFConfigurationValue,
		MFNamedValueTypeConfigurationID,
		MFNamedValueTypeFavoriteView,
		MFNamedValueTypeNoInheritance,
		MFNamedValueTypeVaultCached,
		MFRegistryValue,
		MFSystemAdminConfiguration,
		MFUserAccountSpecific,
		MFUserData,
	}
	public enum MFObjVerVersionType
	{
		MFObjVerVersionTypeExplicitLatest,
		MFObjVerVersionTypeLatest,
		MFObjVerVersionTypeNull,
		MFObjVerVersionTypeSpecific,
	}
	public enum MFObjectAccess
	{
		MFObjectAccessAttachObjects,
		MFObjectAccessChangePermissions,
		MFObjectAccessDelete,
		MFObjectAccessEdit,
		MFObjectAccessRead,
	}
	public enum MFObjectCapabilityFlag
	{
		MFObjectCapabilityFlagEdit,
		MFObjectCapabilityFlagModifyNonCheckoutProperties,
	}
	public enum MFObjectOperationFlags
	{
		MFObjectOperationFlagNone,
		MFObjectOperationFlagRetainName,
		MFObjectOperationFlagsNone,
	}
	public enum MFObjectVersionFlag
	{

	}
	public enum MFParentChildBehavior
	{
		MFParentChildBehaviorNone,
	}
	public enum MFPermission
	{

	}
	public enum MFPredefinedSearchFilterType
	{

	}
	public enum MFPropertyDefAccess
	{
		MFPropertyDefAccessEdit,
		MFPropertyDefAccessRead,
	}
	public enum MFRelationshipsMode
	{
		MFRelationshipsModeAll,
		MFRelationshipsModeBoth,
		MFRelationshipsModeFrom,
		MFRelationshipsModeTo,
	}
	public enum MFSearchFlags
	{
		MFSearchFlagDisableRelevancyRanking,
		MFSearchFlagDistributedSearch,
		MFSearchFlagLookAllObjectTypes,
		MFSearchFlagNone,
		MFSearchFlagReturnLatestVisibleVersion,
		MFSearchFlagReturnSpecificObjectVersion,
		MFSearchFlagReturnUnmanagedFiles,
	}
	public enum MFServerConnection
	{
		MFServerConnectionAnonymous,
		MFServerConnectionAuthenticated,
	}
	public enum MFServerLoginAccountRole
	{
		MFServerLoginAccountRoleSystemAdministrator,
	}
	public enum MFSharedLinkType
	{
		MFSharedLinkTypePermissionControlled,
		MFSharedLinkTypeStandard,
	}
	public enum MFSpecialObjectFlag
	{

	}
	public enum MFStatusType
	{
		MFStatusTypeCheckedOutTo,
		MFStatusTypeDeleted,
		MFStatusTypeExtID,
		MFStatusTypeObjectID,
		MFStatusTypeObjectTypeID,
	}
	public enum MFUpdateType
	{

	}
	public enum MFUserAccountVaultRole
	{
		MFUserAccountVaultRoleDefaultRoles,
		MFUserAccountVaultRoleFullControl,
		MFUserAccountVaultRoleNone,
	}
	public enum MFValueListItemPropertyDef
	{
		MFValueListItemPropertyDefDeleted,
		MFValueListItemPropertyDefExternalID,
		MFValueListItemPropertyDefExtID,
		MFValueListItemPropertyDefName,
		MFValueListItemPropertyDefOwner,
	}
	public enum MFValueListSortingType
	{
		MFValueListSortingTypeExtId,
	}
	public enum MFVaultAccess
	{
		MFVaultAccessDestroyObjects,
	}
	public enum MFViewType
	{
		MFViewTypeDisplayOnlyCreatableViews,
		MFViewTypeSearch,
	}
	public class MFilesServerApplication
	{
		public void ConnectEx7(ConnectionData a0, object a1, string a2, string a3, string a4, object a5) { throw new NotImplementedException(); }
		public AuthenticationResult ConnectWithAuthenticationDataEx6(ConnectionData a0, PluginInfo a1, NamedValues a2, string a3) { throw new NotImplementedException(); }
		public Vault ConnectWithExistingVaultSession(byte[] a0, string a1, string a2, string a3, bool a4) { throw new NotImplementedException(); }
		public void ConnectWithoutLoginEx3(ConnectionData a0) { throw new NotImplementedException(); }
		public void Disconnect() { throw new NotImplementedException(); }
		public object GetAPIVersion() { throw new NotImplementedException(); }
		public object GetAuthenticationPluginInformation(object a0, string a1, object a2, object a3, object a4, object a5, string a6, string a7, string a8) { throw new NotImplementedException(); }
		public void GetAuthenticationPluginInformationEx(string a0, string a1, string a2, string a3, object a4, string a5, string a6, string a7, string a8, bool a9) { throw new NotImplementedException(); }
		public IEnumerable<VaultOnServer> GetOnlineVaults() { throw new NotImplementedException(); }
		public IEnumerable<VaultOnServer> GetVaults() { throw new NotImplementedException(); }
		public object LogInAsUserToVaultEx(string a0, object a1, MFAuthType a2, string a3, string a4, string a5, string a6) { throw new NotImplementedException(); }
		public VaultLoginAccountOperations LoginAccountOperations { get; set; }
		public SharedLinkPublicOperations SharedLinkPublicOperations { get; set; }
	}
	public class MFilesServerApplicationClass : MFilesServerApplication
	{
		public void Connect(object a0, object a1, object a2, object a3, string a4, string a5, string a6, string a7, bool a8) { throw new NotImplementedException(); }
		public object GetAPIVersion() { throw new NotImplementedException(); }
		public object GetAuthenticationPluginInformation(string a0, string a1, string a2, string a3, MFLoginAccountType a4, string a5, string a6, string a7, string a8) { throw new NotImplementedException(); }
		public VaultLoginAccountOperations LoginAccountOperations { get; set; }
		public SharedLinkPublicOperations SharedLinkPublicOperations { get; set; }
		public void TestConnectionToServer(string a0, string a1, string a2) { throw new NotImplementedException(); }
		public void TestVaultAvailability(string a0, bool a1, string a2, string a3, string a4) { throw new NotImplementedException(); }
	}
	public enum MFilesURLType
	{
		MFilesURLTypeShow,
	}
	public enum MFilesVersion
	{
		Build,
		Major,
		Minor,
		Patch,
	}
	public class NamedACL
	{
		public AccessControlList AccessControlList { get; set; }
		public int ID { get; set; }
		public string Name { get; set; }
	}
	public class NamedACLs
	{

	}
	public class NamedValues
	{
		public bool Contains(string a0) { throw new NotImplementedException(); }
		public IEnumerable<string> Names { get; set; }
		public object Value { get; set; }
		public object get_Value(string a0) { throw new NotImplementedException(); }
		public void set_Value(string a0, string a1) { throw new NotImplementedException(); }
	}
	public class NamedValuesClass : NamedValues
	{
		public void Add(object a0) { throw new NotImplementedException(); }
	}
	public class ObjID
	{
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public int ID { get; set; }
		public void SetIDs(int a0, int a1) { throw new NotImplementedException(); }
		public int Type { get; set; }
	}
	public class ObjIDClass : ObjID
	{
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public void FromJSON(string a0) { throw new NotImplementedException(); }
		public int ID { get; set; }
		public int Type { get; set; }
	}
	public class ObjIDs
	{
		public void Add(int a0, ObjID a1) { throw new NotImplementedException(); }
	}
	public class ObjIDsClass : ObjIDs
	{

	}
	public class ObjOrFileVer
	{
		public FileVer FileVer { get; set; }
		public ObjVer ObjVer { get; set; }
	}
	public class ObjOrFileVerClass : ObjOrFileVer
	{
		public FileVer FileVer { get; set; }
		public ObjVer ObjVer { get; set; }
	}
	public class ObjType
	{
		public AccessControlList AccessControlList { get; set; }
		public bool AllowAdding { get; set; }
		public bool CanHaveFiles { get; set; }
		public AccessControlList DefaultAccessControlList { get; set; }
		public int DefaultPropertyDef { get; set; }
		public bool External { get; set; }
		public bool HasOwnerType { get; set; }
		public bool Hierarchical { get; set; }
		public int ID { get; set; }
		public object Icon { get; set; }
		public bool IsAddingAllowedForUser(SessionInfo a0) { throw new NotImplementedException(); }
		public object NamePlural { get; set; }
		public object NameSingular { get; set; }
		public IEnumerable<ObjectTypeTargetForBrowsing> ObjectTypeTargetsForBrowsing { get; set; }
		public int OwnerPropertyDef { get; set; }
		public int OwnerType { get; set; }
		public object ReadOnlyPropertiesDuringInsert { get; set; }
		public object ReadOnlyPropertiesDuringUpdate { get; set; }
		public bool RealObjectType { get; set; }
		public bool ShowCreationCommandInTaskPane { get; set; }
		public int TitlePropertyID { get; set; }
		public object Translatable { get; set; }
	}
	public class ObjTypes
	{

	}
	public class ObjVer
	{
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public int ID { get; set; }
		public bool IsLatest() { throw new NotImplementedException(); }
		public bool IsSpecific() { throw new NotImplementedException(); }
		public ObjID ObjID { get; set; }
		public void SetIDs(int a0, int a1, int a2) { throw new NotImplementedException(); }
		public void SetLatestVersionEx(object a0) { throw new NotImplementedException(); }
		public void SetObjIDAndVersion(ObjID a0, int a1) { throw new NotImplementedException(); }
		public void SetSpecificVersion(object a0, object a1, int a2) { throw new NotImplementedException(); }
		public object ToJSON() { throw new NotImplementedException(); }
		public int Type { get; set; }
		public int Version { get; set; }
		public object VersionEx { get; set; }
	}
	public class ObjVerClass : ObjVer
	{
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public int ID { get; set; }
		public int Type { get; set; }
		public int Version { get; set; }
		public object VersionEx { get; set; }
	}
	public class ObjVers
	{
		public void Add(int a0, ObjVer a1) { throw new NotImplementedException(); }
		public int Count { get; set; }
	}
	public class ObjVersClass : ObjVers
	{
		public void Add(int a0, ObjVer a1) { throw new NotImplementedException(); }
	}
	public class ObjectClass
	{
		public AccessControlList ACLForObjects { get; set; }
		public AccessControlList AccessControlList { get; set; }
		public object AdditionalClassInfo { get; set; }
		public AssociatedPropertyDefs AssociatedPropertyDefs { get; set; }
		public AutomaticPermissions AutomaticPermissionsForObjects { get; set; }
		public bool DefaultClass { get; set; }
		public bool ForceWorkflow { get; set; }
		public int ID { get; set; }
		public string Name { get; set; }
		public int NamePropertyDef { get; set; }
		public int ObjectType { get; set; }
		public int Workflow { get; set; }
	}
	public class ObjectClasses
	{

	}
	public class ObjectFile
	{
		public DateTime ChangeTimeUtc { get; set; }
		public DateTime CreationTimeUtc { get; set; }
		public string Extension { get; set; }
		public string ExternalRepositoryFileID { get; set; }
		public string ExternalRepositoryFileVersionID { get; set; }
		public string FileGUID { get; set; }
		public FileVer FileVer { get; set; }
		public string GetNameForFileSystem() { throw new NotImplementedException(); }
		public object ID { get; set; }
		public DateTime LastWriteTimeUtc { get; set; }
		public long LogicalSize { get; set; }
		public object LogicalSizeEx { get; set; }
		public string Title { get; set; }
		public int Version { get; set; }
	}
	public class ObjectFiles
	{

	}
	public class ObjectSearchResults
	{
		public int Count { get; set; }
		public ObjectVersions GetAsObjectVersions() { throw new NotImplementedException(); }
		public int GetScoreOfObject(object a0) { throw new NotImplementedException(); }
		public bool MoreResults { get; set; }
		public IEnumerable<ObjectVersion> ObjectVersions { get; set; }
		public void SortByScore(bool a0) { throw new NotImplementedException(); }
	}
	public class ObjectTypeTargetForBrowsing
	{
		public int TargetObjectType { get; set; }
		public int ViewCollection { get; set; }
	}
	public class ObjectTypeTargetForBrowsingClass : ObjectTypeTargetForBrowsing
	{
		public int TargetObjectType { get; set; }
		public int ViewCollection { get; set; }
	}
	public class ObjectVersion
	{
		public DateTime AccessedByMeUtc { get; set; }
		public object AssociatedFolderID { get; set; }
		public object BaseProperties { get; set; }
		public DateTime CheckedOutAtUtc { get; set; }
		public int CheckedOutTo { get; set; }
		public string CheckedOutToHostName { get; set; }
		public string CheckedOutToUserName { get; set; }
		public int Class { get; set; }
		public DateTime CreatedUtc { get; set; }
		public bool Deleted { get; set; }
		public string DisplayID { get; set; }
		public ObjectFiles Files { get; set; }
		public int FilesCount { get; set; }
		public string GetNameForFileSystem(bool a0) { throw new NotImplementedException(); }
		public bool HasAssignments { get; set; }
		public bool HasRelationshipsFromThis { get; set; }
		public bool HasRelationshipsToThis { get; set; }
		public string IconID { get; set; }
		public bool IsStub { get; set; }
		public DateTime LastModifiedUtc { get; set; }
		public int LatestCheckedInVersion { get; set; }
		public ObjVer ObjVer { get; set; }
		public MFObjectCapabilityFlag ObjectCapabilityFlags { get; set; }
		public bool ObjectCheckedOut { get; set; }
		public bool ObjectCheckedOutToThisUser { get; set; }
		public bool ObjectCheckedOutToThisUserOnThisComputer { get; set; }
		public MFSpecialObjectFlag ObjectFlags { get; set; }
		public string ObjectGUID { get; set; }
		public MFObjectVersionFlag ObjectVersionFlags { get; set; }
		public bool SingleFile { get; set; }
		public bool ThisVersionCheckedOut { get; set; }
		public bool ThisVersionLatestToThisUser { get; set; }
		public string Title { get; set; }
		public bool VisibleAfterOperation { get; set; }
	}
	public class ObjectVersionAndProperties
	{
		public PropertyValues Properties { get; set; }
		public ObjectVersion VersionData { get; set; }
	}
	public class ObjectVersionAndPropertiesOfMultipleObjects
	{
		public int Count { get; set; }
	}
	public class ObjectVersionPermissions
	{
		public AccessControlList AccessControlList { get; set; }
		public bool CustomACL { get; set; }
		public NamedACL NamedACL { get; set; }
		public ObjVer ObjVer { get; set; }
	}
	public class ObjectVersionWorkflowState
	{
		public PropertyValue State { get; set; }
		public VersionComment VersionComment { get; set; }
		public PropertyValue Workflow { get; set; }
	}
	public class ObjectVersions
	{
		public void Add(int a0, ObjectVersion a1) { throw new NotImplementedException(); }
		public int Count { get; set; }
		public void Sort(object a0) { throw new NotImplementedException(); }
	}
	public class ObjectVersionsClass : ObjectVersions
	{

	}
	public class OwnerPropertyDef
	{
		public MFDependencyRelation DependencyRelation { get; set; }
		public int ID { get; set; }
		public bool IsRelationFiltering { get; set; }
	}
	public class PluginInfo
	{
		public string AssemblyName { get; set; }
		public string BridgeClassName { get; set; }
		public NamedValuesClass Configuration { get; set; }
		public NamedValuesClass ConfigurationSource { get; set; }
		public bool IsDefault { get; set; }
		public bool IsScopeIndependent { get; set; }
		public string Name { get; set; }
	}
	public class PluginInfoClass : PluginInfo
	{
		public NamedValuesClass Configuration { get; set; }
		public NamedValuesClass ConfigurationSource { get; set; }
		public string Name { get; set; }
	}
	public class PluginInfoCollection
	{
		public void Add(PluginInfo a0) { throw new NotImplementedException(); }
		public int Count() { throw new NotImplementedException(); }
	}
	public class PropertyDef
	{
		public AccessControlList AccessControlList { get; set; }
		public bool AllObjectTypes { get; set; }
		public string AutomaticValue { get; set; }
		public MFAutomaticValueType AutomaticValueType { get; set; }
		public bool BasedOnValueList { get; set; }
		public MFContentType ContentType { get; set; }
		public MFDataType DataType { get; set; }
		public int DependencyPD { get; set; }
		public MFDependencyRelation DependencyRelation { get; set; }
		public string GUID { get; set; }
		public int ID { get; set; }
		public string Name { get; set; }
		public int ObjectType { get; set; }
		public OwnerPropertyDef OwnerPropertyDef { get; set; }
		public bool Predefined { get; set; }
		public bool SortAscending { get; set; }
		public SearchConditions StaticFilter { get; set; }
		public bool ThisIsConflictPD { get; set; }
		public bool ThisIsDefaultPD { get; set; }
		public bool ThisIsOwnerPD { get; set; }
		public MFUpdateType UpdateType { get; set; }
		public int ValueList { get; set; }
		public MFValueListSortingType ValueListSortingType { get; set; }
	}
	public class PropertyDefOrObjectType
	{
		public int ID { get; set; }
		public bool PropertyDef { get; set; }
	}
	public class PropertyDefOrObjectTypeClass : PropertyDefOrObjectType
	{

	}
	public class PropertyDefOrObjectTypes
	{
		public void Add(int a0, PropertyDefOrObjectType a1) { throw new NotImplementedException(); }
	}
	public class PropertyDefOrObjectTypesClass : PropertyDefOrObjectTypes
	{

	}
	public class PropertyDefs
	{

	}
	public class PropertyValue
	{
		public string GetValueAsUnlocalizedText() { throw new NotImplementedException(); }
		public int PropertyDef { get; set; }
		public TypedValue TypedValue { get; set; }
		public TypedValue Value { get; set; }
	}
	public class PropertyValueClass : PropertyValue
	{

	}
	public class PropertyValueForDisplay
	{
		public MFContentType ContentType { get; set; }
		public int PropertyDef { get; set; }
		public PropertyValue PropertyValue { get; set; }
	}
	public class PropertyValueIconClue
	{
		public int PropertyDef { get; set; }
		public int ValueListItem { get; set; }
	}
	public class PropertyValueIconClues
	{

	}
	public class PropertyValueSuggestion
	{
		public object CreatesNewValue { get; set; }
		public string DisplayValue { get; set; }
		public bool IsFact { get; set; }
		public bool IsNewValue { get; set; }
		public int PropertyDef { get; set; }
		public float Quality { get; set; }
		public TypedValue TypedValue { get; set; }
	}
	public class PropertyValueSuggestions
	{

	}
	public class PropertyValues
	{
		public void Add(int a0, PropertyValue a1) { throw new NotImplementedException(); }
		public int Count { get; set; }
		public object SearchForProperty(int a0) { throw new NotImplementedException(); }
		public PropertyValue SearchForPropertyByAlias(Vault a0, string a1, bool a2) { throw new NotImplementedException(); }
		public object SearchForPropertyEx(int a0, bool a1) { throw new NotImplementedException(); }
	}
	public class PropertyValuesClass : PropertyValues
	{
		public void Add(int a0, PropertyValue a1) { throw new NotImplementedException(); }
	}
	public class PropertyValuesForDisplay
	{

	}
	public class PropertyValuesOfMultipleObjects
	{

	}
	public class ReportAccessCredentials
	{
		public string Domain { get; set; }
		public bool ExtAccount { get; set; }
		public string Password { get; set; }
		public string UserName { get; set; }
	}
	public class SearchCondition
	{
		public MFConditionType ConditionType { get; set; }
		public Expression Expression { get; set; }
		public void Set(Expression a0, object a1, TypedValue a2) { throw new NotImplementedException(); }
		public TypedValue TypedValue { get; set; }
	}
	public class SearchConditionClass : SearchCondition
	{
		public MFConditionType ConditionType { get; set; }
		public Expression Expression { get; set; }
		public TypedValue TypedValue { get; set; }
	}
	public class SearchConditions
	{
		public void Add(int a0, SearchCondition a1) { throw new NotImplementedException(); }
		public void AppendFromExportedSearchString(string a0) { throw new NotImplementedException(); }
		public int Count { get; set; }
	}
	public class SearchConditionsClass : SearchConditions
	{
		public void Add(int a0, SearchCondition a1) { throw new NotImplementedException(); }
	}
	public class SearchCriteria
	{
		public IEnumerable<SearchCondition> GetAsSearchConditions(bool a0, bool a1, bool a2) { throw new NotImplementedException(); }
		public MFPredefinedSearchFilterType PredefinedSearchFilter { get; set; }
	}
	public class SearchCriteriaClass : SearchCriteria
	{

	}
	public class SearchDef
	{
		public SearchConditions Conditions { get; set; }
		public bool LookInAllVersions { get; set; }
		public bool ReturnLatestVisibleVersion { get; set; }
	}
	public class SearchDefClass : SearchDef
	{

	}
	public class ServerVaultCapabilities
	{
		public bool ApplicationTaskQueueSupported { get; set; }
		public bool AsyncModifyObjectClassSupported { get; set; }
		public bool AsyncNACLChangePropagationSupported { get; set; }
		public bool AsyncTasksRetrievalSupported { get; set; }
		public bool AutomaticMetadataSupported { get; set; }
		public bool ClientHttpApiSupported { get; set; }
		public bool DetectTextLanguageSupported { get; set; }
		public bool EmbeddingToGoogleGSuiteSupported { get; set; }
		public bool EmbeddingToSalesforceSupported { get; set; }
		public bool EmbeddingToSharePointSupported { get; set; }
		public bool ExternalRepositoryObjectMigrationSupported { get; set; }
		public bool FacetSearchSupported { get; set; }
		public bool FavorFullTextSearchSupported { get; set; }
		public bool FileStreamingSupported { get; set; }
		public bool FindDuplicatesSupported { get; set; }
		public bool GetTextContentWithOptionsSupported { get; set; }
		public bool HierarchicalObjectTypePropertiesSupported { get; set; }
		public bool JSONExtApplicationsSupported { get; set; }
		public bool LatestVersionPublicLinkSharingSupported { get; set; }
		public bool NamedValueStorageConflictDetectionSupported { get; set; }
		public bool ObjectDataRetrievalInChunksSupported { get; set; }
		public bool ObjectPermissionsForClientSupported { get; set; }
		public bool PropertyDefSearchabilitySupported { get; set; }
		public bool PublicLinkSharingSupported { get; set; }
		public bool RemoveFromRecentsSupported { get; set; }
		public bool ReplicationConfigurationIDSupported { get; set; }
		public bool ReverseGroupingLevelSupported { get; set; }
		public bool SearchOptionsSupported { get; set; }
		public bool SearchReferencedValueListItemsSupported { get; set; }
		public bool SettingsManagerSupported { get; set; }
		public bool UndeleteUserAccountByGUIDSupported { get; set; }
		public bool UseUserVisibleACLInSearches { get; set; }
		public bool VaultLoginAccountsSupported { get; set; }
		public bool WebUserInterfaceSupported { get; set; }
	}
	public class SessionInfo
	{
		public MFACLMode ACLMode { get; set; }
		public string AccountName { get; set; }
		public MFAuthType AuthenticationType { get; set; }
		public bool AutomaticMetadataEnabled { get; set; }
		public bool CanCreateObjects { get; set; }
		public bool CanForceUndoCheckout { get; set; }
		public bool CanManageCommonUISettings { get; set; }
		public bool CanManageCommonViews { get; set; }
		public bool CanManageTraditionalFolders { get; set; }
		public bool CanMaterializeViews { get; set; }
		public bool CanSeeAllObjects { get; set; }
		public bool CanSeeDeletedObjects { get; set; }
		public bool CheckObjectAccess(AccessControlList a0, object a1) { throw new NotImplementedException(); }
		public bool CheckObjectTypeAccess(object a0, object a1) { throw new NotImplementedException(); }
		public bool CheckPropertyDefAccess(object a0, object a1) { throw new NotImplementedException(); }
		public bool CheckVaultAccess(MFVaultAccess a0) { throw new NotImplementedException(); }
		public bool InternalUser { get; set; }
		public object IsLoggedOnUserSubstituteOfUser(int a0) { throw new NotImplementedException(); }
		public bool LicenseAllowsModifications { get; set; }
		public object LocalComputerName { get; set; }
		public string LoginHint { get; set; }
		public ServerVaultCapabilities ServerVaultCapabilities { get; set; }
		public int UserID { get; set; }
		public object VaultGUID { get; set; }
	}
	public class SetPropertiesParams
	{
		public ObjVer ObjVer { get; set; }
		public object PropertyValuesToSet { get; set; }
		public void SetWithPermissions(ObjVer a0, bool a1, bool a2, PropertyValues a3, bool a4, IDsClass a5, MFObjectOperationFlags a6, int a7, object a8) { throw new NotImplementedException(); }
	}
	public class SetPropertiesParamsClass : SetPropertiesParams
	{

	}
	public class SetPropertiesParamsOfMultipleObjects
	{
		public void Add(int a0, SetPropertiesParams a1) { throw new NotImplementedException(); }
		public int Count { get; set; }
	}
	public class SetPropertiesParamsOfMultipleObjectsClass : SetPropertiesParamsOfMultipleObjects
	{

	}
	public class SharedFileInfo
	{
		public DateTime ChangeTimeUtc { get; set; }
		public string Extension { get; set; }
		public long LogicalSize { get; set; }
		public string Title { get; set; }
	}
	public class SharedLinkInfo
	{
		public string AccessKey { get; set; }
		public int CreatedByUser { get; set; }
		public Timestamp CreationTime { get; set; }
		public string Description { get; set; }
		public Timestamp ExpirationTime { get; set; }
		public FileVer FileVer { get; set; }
		public object LinkType { get; set; }
		public ObjVer ObjVer { get; set; }
		public void Set(ObjVer a0, FileVer a1) { throw new NotImplementedException(); }
	}
	public class SharedLinkInfoClass : SharedLinkInfo
	{
		public string Description { get; set; }
		public Timestamp ExpirationTime { get; set; }
		public object LinkType { get; set; }
		public void Set(ObjVer a0, FileVer a1) { throw new NotImplementedException(); }
	}
	public class SharedLinkInfos
	{
		public int Count { get; set; }
	}
	public class SharedLinkPublicOperations
	{
		public FileDownloadSession DownloadSharedFileInBlocks_Begin(Guid a0, string a1, NamedValues a2) { throw new NotImplementedException(); }
		public void DownloadSharedFileInBlocks_ReadBlock(Guid a0, string a1, int a2, int a3, long a4) { throw new NotImplementedException(); }
		public object GetSharedLinkInfo(Guid a0, string a1, NamedValues a2) { throw new NotImplementedException(); }
		public int UploadSharedFileBlock(Guid a0, string a1, int a2, long a3, long a4, byte[] a5) { throw new NotImplementedException(); }
		public int UploadSharedFileBlockBegin(Guid a0, string a1, NamedValues a2) { throw new NotImplementedException(); }
		public void UploadSharedFileCommit(Guid a0, string a1, int a2, long a3) { throw new NotImplementedException(); }
	}
	public class SourceObjectFiles
	{
		public void AddEmptyFile(string a0, string a1) { throw new NotImplementedException(); }
		public int Count { get; set; }
	}
	public class SourceObjectFilesClass : SourceObjectFiles
	{

	}
	public class State
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public bool Selectable { get; set; }
	}
	public class StateTransitionForClient
	{
		public int? FromState { get; set; }
		public int? ID { get; set; }
		public string Name { get; set; }
		public bool Selectable { get; set; }
		public int ToState { get; set; }
	}
	public class StateTransitionsForClient
	{

	}
	public class States
	{

	}
	public class Strings
	{
		public void Add(int a0, string a1) { throw new NotImplementedException(); }
		public object Client { get; set; }
		public int Count { get; set; }
		public object Database { get; set; }
	}
	public class StringsClass : Strings
	{
		public void Add(int a0, string a1) { throw new NotImplementedException(); }
		public int Count { get; set; }
	}
	public class TimeZoneInformation
	{

	}
	public class Timestamp
	{
		public uint Day { get; set; }
		public uint Hour { get; set; }
		public uint Minute { get; set; }
		public uint Month { get; set; }
		public uint Second { get; set; }
		public uint Year { get; set; }
	}
	public class TimestampClass : Timestamp
	{

	}
	public class TypedValue
	{
		public MFDataType DataType { get; set; }
		public string DisplayValue { get; set; }
		public int? GetLookupID() { throw new NotImplementedException(); }
		public Lookup GetValueAsLookup() { throw new NotImplementedException(); }
		public Lookups GetValueAsLookups() { throw new NotImplementedException(); }
		public bool IsEmpty() { throw new NotImplementedException(); }
		public bool IsNULL() { throw new NotImplementedException(); }
		public bool IsUninitialized() { throw new NotImplementedException(); }
		public void SetValue(object a0, int a1) { throw new NotImplementedException(); }
		public void SetValueToLookup(Lookup a0) { throw new NotImplementedException(); }
		public void SetValueToMultiSelectLookup(Lookups a0) { throw new NotImplementedException(); }
		public void SetValueToNULL(MFDataType a0) { throw new NotImplementedException(); }
		public object Text(object a0) { throw new NotImplementedException(); }
		public object Value { get; set; }
	}
	public class TypedValueClass : TypedValue
	{
		public void SetValue(object a0, DateTime a1) { throw new NotImplementedException(); }
	}
	public class TypedValues
	{
		public void Add(int a0, TypedValue a1) { throw new NotImplementedException(); }
	}
	public class UserAccount
	{
		public bool Enabled { get; set; }
		public object ID { get; set; }
		public string LoginName { get; set; }
	}
	public class UserAccounts
	{
		public int Count { get; set; }
	}
	public class UserGroup
	{
		public void AddMember(int a0) { throw new NotImplementedException(); }
		public int? ID { get; set; }
		public object Members { get; set; }
		public string Name { get; set; }
	}
	public class UserGroupAdmin
	{
		public UserGroup UserGroup { get; set; }
	}
	public class UserGroupsAdmin
	{

	}
	public class UserOrUserGroupID
	{
		public int UserOrGroupID { get; set; }
		public object UserOrGroupType { get; set; }
	}
	public class ValueListItem
	{
		public AccessControlList ACLForObjects { get; set; }
		public object AutomaticPermissionsForObjects { get; set; }
		public bool Deleted { get; set; }
		public string DisplayID { get; set; }
		public string ExternalRepositoryName { get; set; }
		public string ExternalRepositoryObjectID { get; set; }
		public bool HasOwner { get; set; }
		public bool HasParent { get; set; }
		public int ID { get; set; }
		public Array Icon { get; set; }
		public string ItemGUID { get; set; }
		public string Name { get; set; }
		public int OwnerID { get; set; }
		public int ParentID { get; set; }
		public int ValueListID { get; set; }
	}
	public class ValueListItemSearchResults
	{
		public int Count { get; set; }
		public IEnumerator GetEnumerator() { throw new NotImplementedException(); }
		public bool MoreResults { get; set; }
	}
	public class ValueListItems
	{

	}
	public class Vault
	{
		public VaultAutomaticMetadataOperations AutomaticMetadataOperations { get; set; }
		public void ChangePassword(string a0, string a1) { throw new NotImplementedException(); }
		public VaultClassGroupOperations ClassGroupOperations { get; set; }
		public VaultClassOperations ClassOperations { get; set; }
		public Vault CloneForParallelActivity() { throw new NotImplementedException(); }
		public void CloneFrom(Vault a0) { throw new NotImplementedException(); }
		public int CurrentLoggedInUserID { get; set; }
		public VaultCustomApplicationManagementOperations CustomApplicationManagementOperations { get; set; }
		public VaultDataSetOperations DataSetOperations { get; set; }
		public string DetachSession() { throw new NotImplementedException(); }
		public void DisconnectDevice(string a0) { throw new NotImplementedException(); }
		public VaultDocumentComparisonOperations DocumentComparisonOperations { get; set; }
		public VaultExtensionAuthenticationOperations ExtensionAuthenticationOperations { get; set; }
		public VaultExtensionMethodOperations ExtensionMethodOperations { get; set; }
		public VaultExternalObjectOperations ExternalObjectOperations { get; set; }
		public string GetGUID() { throw new NotImplementedException(); }
		public string GetMFilesURLForVaultRoot() { throw new NotImplementedException(); }
		public int GetMetadataStructureItemIDByAlias(MFMetadataStructureItem a0, string a1, bool a2) { throw new NotImplementedException(); }
		public object GetMetadataStructureVersionID() { throw new NotImplementedException(); }
		public object GetServerVersionOfVault() { throw new NotImplementedException(); }
		public object GetVaultServerAttachments() { throw new NotImplementedException(); }
		public void LogOutSilent() { throw new NotImplementedException(); }
		public bool LoggedIn { get; set; }
		public VaultLoginAccountOperations LoginAccountOperations { get; set; }
		public string LoginSessionID { get; set; }
		public string Name { get; set; }
		public VaultNamedACLOperations NamedACLOperations { get; set; }
		public VaultNamedValueStorageOperations NamedValueStorageOperations { get; set; }
		public VaultNotificationOperations NotificationOperations { get; set; }
		public VaultObjectFileOperations ObjectFileOperations { get; set; }
		public VaultObjectOperations ObjectOperations { get; set; }
		public VaultObjectPropertyOperations ObjectPropertyOperations { get; set; }
		public VaultObjectSearchOperations ObjectSearchOperations { get; set; }
		public VaultObjectTypeOperations ObjectTypeOperations { get; set; }
		public VaultPropertyDefOperations PropertyDefOperations { get; set; }
		public bool ReadOnlyAccess { get; set; }
		public VaultServerDataPushOperations ServerDataPushOperations { get; set; }
		public SessionInfo SessionInfo { get; set; }
		public VaultSharedLinkOperations SharedLinkOperations { get; set; }
		public void TestConnectionToVault() { throw new NotImplementedException(); }
		public VaultUserGroupOperations UserGroupOperations { get; set; }
		public VaultUserOperations UserOperations { get; set; }
		public object UserOperationsEx { get; set; }
		public VaultUserSettingOperations UserSettingOperations { get; set; }
		public VaultValueListItemOperations ValueListItemOperations { get; set; }
		public VaultValueListOperations ValueListOperations { get; set; }
		public object VaultLanguages { get; set; }
		public VaultViewOperations ViewOperations { get; set; }
		public VaultWorkflowOperations WorkflowOperations { get; set; }
	}
	public class VaultAutomaticMetadataOperations
	{
		public AutomaticMetadataResult GetAutomaticMetadata(IDs a0, int a1, ObjVer a2, PropertyValues a3, Strings a4, string a5) { throw new NotImplementedException(); }
	}
	public class VaultClass : Vault
	{

	}
	public class VaultClassGroupOperations
	{
		public ClassGroups GetClassGroups(int a0) { throw new NotImplementedException(); }
	}
	public class VaultClassOperations
	{
		public ObjectClasses GetAllObjectClasses() { throw new NotImplementedException(); }
		public ObjectClass GetObjectClass(int a0) { throw new NotImplementedException(); }
		public int GetObjectClassIDByAlias(string a0) { throw new NotImplementedException(); }
		public int GetObjectClassIDByGUID(string a0) { throw new NotImplementedException(); }
		public ObjectClasses GetObjectClasses(int a0) { throw new NotImplementedException(); }
	}
	public class VaultCustomApplicationManagementOperations
	{
		public object DownloadCustomApplicationBlock(int a0, int a1, long a2) { throw new NotImplementedException(); }
		public FileDownloadSession DownloadCustomApplicationBlockBegin(object a0) { throw new NotImplementedException(); }
		public object GetCustomApplicationsEx(object a0) { throw new NotImplementedException(); }
	}
	public class VaultDataSetOperations
	{
		public ReportAccessCredentials GetReportAccessCredentials() { throw new NotImplementedException(); }
	}
	public class VaultDocumentComparisonOperations
	{
		public bool AllowDocumentComparison() { throw new NotImplementedException(); }
		public string Compare(ObjID a0, FileVer a1, ObjID a2, FileVer a3, string a4, bool a5) { throw new NotImplementedException(); }
		public string CompareWithTemporaryFile(ObjID a0, FileVer a1, int a2, string a3, string a4, bool a5) { throw new NotImplementedException(); }
	}
	public class VaultExtensionAuthenticationOperations
	{
		public ExtensionAuthenticationStatuses GetExtensionAuthenticationStatus() { throw new NotImplementedException(); }
		public ExtensionAuthenticationTargets GetExtensionAuthenticationTargets() { throw new NotImplementedException(); }
		public void LogInWithExtensionAuthentication(string a0, ExtensionAuthenticationResponse a1) { throw new NotImplementedException(); }
		public void LogOutWithExtensionAuthentication(string a0) { throw new NotImplementedException(); }
	}
	public class VaultExtensionMethodOperations
	{
		public string ExecuteVaultExtensionMethod(string a0, string a1) { throw new NotImplementedException(); }
	}
	public class VaultExternalObjectOperations
	{
		public IEnumerable<ObjectVersionAndProperties> DemoteObjects(ObjIDs a0) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties PromoteObject(ObjVer a0, object a1) { throw new NotImplementedException(); }
	}
	public class VaultLoginAccountOperations
	{
		public void AddLoginAccount(LoginAccount a0, string a1) { throw new NotImplementedException(); }
		public void CreatePasswordResetRequestEx(string a0, string a1, string a2, bool a3, string a4) { throw new NotImplementedException(); }
		public object GetLoginAccount(string a0) { throw new NotImplementedException(); }
		public object GetServerCapabilities() { throw new NotImplementedException(); }
		public void ModifyLoginAccount(LoginAccount a0) { throw new NotImplementedException(); }
		public void ModifyLoginAccountEx(string a0, bool a1, LoginAccount a2) { throw new NotImplementedException(); }
		public void ResetPasswordEx(string a0, string a1, string a2, string a3, string a4) { throw new NotImplementedException(); }
	}
	public class VaultNamedACLOperations
	{
		public NamedACL GetNamedACL(int a0) { throw new NotImplementedException(); }
		public int GetNamedACLIDByAlias(string a0) { throw new NotImplementedException(); }
		public NamedACLs GetNamedACLs() { throw new NotImplementedException(); }
	}
	public class VaultNamedValueStorageOperations
	{
		public NamedValues GetNamedValues(MFNamedValueType a0, string a1) { throw new NotImplementedException(); }
		public void RemoveNamedValues(MFNamedValueType a0, string a1, Strings a2) { throw new NotImplementedException(); }
		public void SetNamedValues(MFNamedValueType a0, string a1, NamedValues a2) { throw new NotImplementedException(); }
	}
	public class VaultNotificationOperations
	{
		public IEnumerable<KeyNamePair> GetNotificationRuleNamesByID() { throw new NotImplementedException(); }
	}
	public class VaultObjectFileOperations
	{
		public FileVer AddEmptyFile(ObjVer a0, string a1, string a2) { throw new NotImplementedException(); }
		public FileVer AddFile(ObjVer a0, string a1, string a2, string a3) { throw new NotImplementedException(); }
		public void CloseUploadSession(int a0) { throw new NotImplementedException(); }
		public FileDownloadSession DownloadFileInBlocks_Begin(object a0, int a1) { throw new NotImplementedException(); }
		public FileDownloadSession DownloadFileInBlocks_BeginEx(object a0, int a1, MFFileFormat a2) { throw new NotImplementedException(); }
		public FileDownloadSession DownloadFileInBlocks_BeginEx2(ObjID a0, FileVer a1) { throw new NotImplementedException(); }
		public FileDownloadSession DownloadFileInBlocks_BeginEx3(ObjID a0, FileVer a1, MFFileFormat a2) { throw new NotImplementedException(); }
		public void DownloadFileInBlocks_ReadBlock(int a0, int a1, long a2) { throw new NotImplementedException(); }
		public long GetFileSize(FileVer a0) { throw new NotImplementedException(); }
		public ObjectFiles GetFiles(ObjVer a0) { throw new NotImplementedException(); }
		public FileVer GetLatestFileVersion(int a0, bool a1) { throw new NotImplementedException(); }
		public ObjID GetObjIDOfFile(int a0) { throw new NotImplementedException(); }
		public string GetPathInDefaultViewEx2(ObjVer a0, FileVer a1, MFLatestSpecificBehavior a2, bool a3) { throw new NotImplementedException(); }
		public ObjectVersion RemoveFile(ObjVer a0, FileVer a1) { throw new NotImplementedException(); }
		public ObjectVersion RenameFile(object a0, FileVer a1, string a2, string a3, bool a4) { throw new NotImplementedException(); }
		public void UploadFileBlock(int a0, int a1, long a2, object a3) { throw new NotImplementedException(); }
		public int UploadFileBlockBegin() { throw new NotImplementedException(); }
		public void UploadFileCommit(int a0, object a1, int a2, int a3) { throw new NotImplementedException(); }
		public void UploadFileCommitEx(int a0, ObjID a1, FileVer a2, long a3) { throw new NotImplementedException(); }
		public void UploadFileEx(object a0, FileVer a1, string a2) { throw new NotImplementedException(); }
		public void UploadFromDataURIEx(ObjVer a0, FileVer a1, string a2) { throw new NotImplementedException(); }
		public void UploadTemporaryFileBlock(int a0, long a1, long a2, byte[] a3) { throw new NotImplementedException(); }
		public int? UploadTemporaryFileBlockBegin_32bit(string a0) { throw new NotImplementedException(); }
		public void UploadTemporaryFileCommit(int a0, long a1) { throw new NotImplementedException(); }
	}
	public class VaultObjectOperations
	{
		public ObjectVersionAndProperties AddFavorite(ObjID a0) { throw new NotImplementedException(); }
		public ObjectVersion ChangePermissionsToACL(ObjVer a0, AccessControlList a1, bool a2) { throw new NotImplementedException(); }
		public ObjectVersion ChangePermissionsToNamedACL(ObjVer a0, int a1, bool a2) { throw new NotImplementedException(); }
		public ObjectVersion CheckIn(ObjVer a0) { throw new NotImplementedException(); }
		public IEnumerable<ObjectVersion> CheckInMultipleObjects(ObjVers a0) { throw new NotImplementedException(); }
		public ObjectVersion CheckOut(object a0) { throw new NotImplementedException(); }
		public IEnumerable<ObjectVersion> CheckOutMultipleObjects(ObjIDs a0) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties CreateNewObjectEx(int a0, PropertyValuesClass a1, SourceObjectFiles a2, bool a3, bool a4, AccessControlList a5) { throw new NotImplementedException(); }
		public void DestroyObject(ObjID a0, bool a1, int a2) { throw new NotImplementedException(); }
		public void FollowObject(ObjID a0, object a1) { throw new NotImplementedException(); }
		public ObjectVersion ForceUndoCheckout(ObjVer a0) { throw new NotImplementedException(); }
		public IEnumerable<ObjectVersion> GetCollectionMembers(ObjVer a0) { throw new NotImplementedException(); }
		public ObjectVersions GetHistory(ObjID a0) { throw new NotImplementedException(); }
		public ObjVer GetLatestObjVer(ObjID a0, bool a1, bool a2) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties GetLatestObjectVersionAndProperties(ObjID a0, bool a1, bool a2) { throw new NotImplementedException(); }
		public string GetMFilesURLForObjectEx(ObjVer a0, bool a1, MFilesURLType a2) { throw new NotImplementedException(); }
		public string GetMFilesURLForObjectOrFileEx(ObjVer a0, FileVer a1, bool a2, MFilesURLType a3) { throw new NotImplementedException(); }
		public ObjID GetObjIDByGUID(string a0) { throw new NotImplementedException(); }
		public ObjectVersion GetObjectInfo(ObjVer a0, bool a1, bool a2) { throw new NotImplementedException(); }
		public ObjectVersionPermissions GetObjectPermissions(ObjVer a0) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties GetObjectVersionAndProperties(ObjVer a0, bool a1) { throw new NotImplementedException(); }
		public ObjectVersionAndPropertiesOfMultipleObjects GetObjectVersionAndPropertiesOfMultipleObjects(ObjVers a0, bool a1, bool a2, bool a3, bool a4) { throw new NotImplementedException(); }
		public ObjectVersion GetRelatedObjectInfo(Lookup a0, bool a1) { throw new NotImplementedException(); }
		public object GetRelationships(ObjVer a0, MFRelationshipsMode a1) { throw new NotImplementedException(); }
		public object GetRelationshipsEx(ObjVer a0, MFRelationshipsMode a1, bool a2) { throw new NotImplementedException(); }
		public object GetThumbnailAsBytes(ObjVer a0, FileVer a1, int a2, int a3, bool a4) { throw new NotImplementedException(); }
		public bool IsObjectCheckedOut(ObjID a0, bool a1) { throw new NotImplementedException(); }
		public bool IsObjectFollowed(ObjID a0) { throw new NotImplementedException(); }
		public bool MatchesSearchConditions(ObjVer a0, SearchConditions a1) { throw new NotImplementedException(); }
		public bool MatchesSearchConditionsEx(ObjectVersion a0, SearchConditions a1, PropertyValues a2, ObjectVersionAndPropertiesOfMultipleObjects a3) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties NotifyObjectAccess(ObjID a0) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties RemoveFavorite(ObjID a0) { throw new NotImplementedException(); }
		public ObjectVersion RemoveObject(ObjID a0) { throw new NotImplementedException(); }
		public void SetSingleFileObject(ObjVer a0, bool a1) { throw new NotImplementedException(); }
		public ObjectVersion UndeleteObject(ObjID a0) { throw new NotImplementedException(); }
		public void UndoCheckout(ObjVer a0) { throw new NotImplementedException(); }
		public IEnumerable<ObjectVersion> UndoCheckoutMultipleObjects(ObjVers a0) { throw new NotImplementedException(); }
	}
	public class VaultObjectPropertyOperations
	{
		public PropertyValues CreatePropertiesFromFileInformation(FileInformation a0) { throw new NotImplementedException(); }
		public AccessControlList GenerateAutomaticPermissionsFromPropertyValues(PropertyValues a0) { throw new NotImplementedException(); }
		public PropertyValues GetProperties(ObjVer a0, bool a1) { throw new NotImplementedException(); }
		public PropertyValuesForDisplay GetPropertiesForDisplay(ObjVer a0, bool a1) { throw new NotImplementedException(); }
		public NamedValues GetPropertiesForMetadataSync(ObjVer a0, MFMetadataSyncFormat a1) { throw new NotImplementedException(); }
		public EmbeddedMetadataProperties GetPropertiesForMetadataSyncEx(ObjVer a0) { throw new NotImplementedException(); }
		public PropertyValuesOfMultipleObjects GetPropertiesOfMultipleObjects(ObjVers a0) { throw new NotImplementedException(); }
		public object GetPropertiesOfMultipleObjectsForDisplay(ObjVers a0) { throw new NotImplementedException(); }
		public PropertyValue GetProperty(ObjVer a0, int a1) { throw new NotImplementedException(); }
		public VersionComments GetVersionCommentHistory(ObjVer a0) { throw new NotImplementedException(); }
		public ObjectVersionWorkflowState GetWorkflowState(ObjVer a0, bool a1) { throw new NotImplementedException(); }
		public object MarkAssignmentComplete(ObjVer a0) { throw new NotImplementedException(); }
		public ObjectVersion RemoveProperty(ObjVer a0, int a1) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties SetProperties(ObjVer a0, object a1) { throw new NotImplementedException(); }
		public ObjectVersionAndPropertiesOfMultipleObjects SetPropertiesOfMultipleObjects(SetPropertiesParamsOfMultipleObjects a0) { throw new NotImplementedException(); }
		public ObjectVersion SetProperty(ObjVer a0, PropertyValue a1) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties SetVersionComment(ObjVer a0, PropertyValue a1) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties SetWorkflowState(object a0, ObjectVersionWorkflowState a1) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties SetWorkflowStateEx(ObjVer a0, ObjectVersionWorkflowState a1, Vault a2) { throw new NotImplementedException(); }
		public object SetWorkflowStateTransition(ObjVer a0, int a1, int a2, string a3) { throw new NotImplementedException(); }
		public ObjectVersionAndProperties SetWorkflowStateTransitionEx(ObjVer a0, int a1, int a2, string a3, Vault a4) { throw new NotImplementedException(); }
	}
	public class VaultObjectSearchOperations
	{
		public ObjectSearchResults SearchForObjectsByCondition(SearchCondition a0, bool a1) { throw new NotImplementedException(); }
		public ObjectSearchResults SearchForObjectsByConditions(SearchConditions a0, MFSearchFlags a1, bool a2) { throw new NotImplementedException(); }
		public ObjectSearchResults SearchForObjectsByConditionsEx(SearchConditions a0, MFSearchFlags a1, bool a2, int a3, int a4) { throw new NotImplementedException(); }
	}
	public class VaultObjectTypeOperations
	{
		public ObjType GetObjectType(int a0) { throw new NotImplementedException(); }
		public int GetObjectTypeIDByAlias(string a0) { throw new NotImplementedException(); }
		public int GetObjectTypeIDByGUID(string a0) { throw new NotImplementedException(); }
		public ObjTypes GetObjectTypes() { throw new NotImplementedException(); }
	}
	public class VaultOnServer
	{
		public string GUID { get; set; }
		public Vault LogIn() { throw new NotImplementedException(); }
		public object LogInEx(bool a0) { throw new NotImplementedException(); }
		public string Name { get; set; }
	}
	public class VaultPropertyDefOperations
	{
		public PropertyDef GetPropertyDef(int a0) { throw new NotImplementedException(); }
		public int GetPropertyDefIDByAlias(string a0) { throw new NotImplementedException(); }
		public int GetPropertyDefIDByGUID(string a0) { throw new NotImplementedException(); }
		public PropertyDefs GetPropertyDefs() { throw new NotImplementedException(); }
	}
	public class VaultServerDataPushOperations
	{
		public void SendResponse(int a0, string a1) { throw new NotImplementedException(); }
		public void SetServerDataPushSink(object a0) { throw new NotImplementedException(); }
	}
	public class VaultSharedLinkOperations
	{
		public void CreateSharedLink(SharedLinkInfo a0) { throw new NotImplementedException(); }
		public void DeleteSharedLink(string a0) { throw new NotImplementedException(); }
		public SharedLinkInfo GetSharedLink(string a0) { throw new NotImplementedException(); }
		public SharedLinkInfos GetSharedLinks(int a0) { throw new NotImplementedException(); }
	}
	public class VaultUserGroupOperations
	{
		public UserGroupAdmin AddUserGroupAdmin(UserGroupAdmin a0) { throw new NotImplementedException(); }
		public void GetUserGroup(int? a0) { throw new NotImplementedException(); }
		public UserGroupAdmin GetUserGroupAdmin(int a0) { throw new NotImplementedException(); }
		public int GetUserGroupIDByAlias(string a0) { throw new NotImplementedException(); }
		public void UpdateUserGroupAdmin(UserGroupAdmin a0) { throw new NotImplementedException(); }
	}
	public class VaultUserOperations
	{
		public UserAccount AddUserAccount(UserAccount a0) { throw new NotImplementedException(); }
		public void GetLoginAccountOfUser(int a0) { throw new NotImplementedException(); }
		public object GetLoginAccounts() { throw new NotImplementedException(); }
		public object GetUserAccount(int a0) { throw new NotImplementedException(); }
		public UserAccounts GetUserAccounts() { throw new NotImplementedException(); }
		public void ModifyUserAccount(UserAccount a0) { throw new NotImplementedException(); }
	}
	public class VaultUserSettingOperations
	{
		public void ChangeVaultLanguage(short a0) { throw new NotImplementedException(); }
		public short GetVaultLanguage() { throw new NotImplementedException(); }
		public object GetVaultLanguageCode() { throw new NotImplementedException(); }
	}
	public class VaultValueListItemOperations
	{
		public ValueListItem AddValueListItem(int a0, ValueListItem a1, bool a2) { throw new NotImplementedException(); }
		public ValueListItem GetValueListItemByID(int a0, int a1) { throw new NotImplementedException(); }
		public ValueListItem GetValueListItemByIDEx2(ObjID a0, bool a1) { throw new NotImplementedException(); }
		public ValueListItems GetValueListItems(int a0, bool a1, MFExternalDBRefreshType a2) { throw new NotImplementedException(); }
		public void RemoveValueListItemEx(ObjID a0) { throw new NotImplementedException(); }
		public ValueListItemSearchResults SearchForValueListItems(int a0, SearchConditions a1, bool a2, MFExternalDBRefreshType a3) { throw new NotImplementedException(); }
		public ValueListItemSearchResults SearchForValueListItemsEx2(int a0, SearchConditions a1, bool a2, MFExternalDBRefreshType a3, bool a4, int a5, int a6) { throw new NotImplementedException(); }
		public void UpdateValueListItem(object a0) { throw new NotImplementedException(); }
	}
	public class VaultValueListOperations
	{
		public ObjType GetValueList(int a0) { throw new NotImplementedException(); }
		public int GetValueListIDByAlias(string a0) { throw new NotImplementedException(); }
		public object GetValueLists() { throw new NotImplementedException(); }
		public void RefreshExternalValueList(int a0, MFExternalDBRefreshType a1) { throw new NotImplementedException(); }
	}
	public class VaultViewOperations
	{
		public View AddView(View a0) { throw new NotImplementedException(); }
		public View GetBuiltInView(MFBuiltInView a0) { throw new NotImplementedException(); }
		public object GetFolder(FolderID a0) { throw new NotImplementedException(); }
		public FolderContentItems GetFolderContents(object a0) { throw new NotImplementedException(); }
		public FolderUIState GetFolderUIStateForFolder(bool a0, FolderDefs a1, bool a2) { throw new NotImplementedException(); }
		public FolderUIState GetFolderUIStateForSpecialLocation(bool a0, MFFolderUIStateLocationType a1) { throw new NotImplementedException(); }
		public object GetIconAsBytes(string a0, string a1, int a2) { throw new NotImplementedException(); }
		public string GetMFilesURLForView(int a0, TypedValues a1, bool a2) { throw new NotImplementedException(); }
		public object GetPropertyValuesOfFolder(FolderDefs a0, int a1) { throw new NotImplementedException(); }
		public View GetView(int a0) { throw new NotImplementedException(); }
		public Views GetViews(object a0) { throw new NotImplementedException(); }
		public void RemoveView(int a0) { throw new NotImplementedException(); }
		public object ResetFolderUIStateForFolder(bool a0, bool a1, FolderDefs a2, bool a3) { throw new NotImplementedException(); }
		public object ResetFolderUIStateForSpecialLocation(bool a0, bool a1, MFFolderUIStateLocationType a2) { throw new NotImplementedException(); }
		public void SaveFolderUIStateForFolder(bool a0, bool a1, FolderDefs a2, bool a3, FolderUIState a4) { throw new NotImplementedException(); }
		public void SaveFolderUIStateForSpecialLocation(bool a0, bool a1, MFFolderUIStateLocationType a2, FolderUIState a3) { throw new NotImplementedException(); }
		public View UpdateView(View a0) { throw new NotImplementedException(); }
	}
	public class VaultWorkflowOperations
	{
		public object GetStateTransitionSignatureSettings(int a0, int a1) { throw new NotImplementedException(); }
		public object GetStateTransitionSignatureSettingsByID(int a0) { throw new NotImplementedException(); }
		public Workflow GetWorkflowForClient(int a0, bool a1) { throw new NotImplementedException(); }
		public int GetWorkflowIDByAlias(string a0) { throw new NotImplementedException(); }
		public int GetWorkflowIDByGUID(string a0) { throw new NotImplementedException(); }
		public int GetWorkflowStateIDByAlias(string a0) { throw new NotImplementedException(); }
		public int GetWorkflowStateIDByGUID(string a0) { throw new NotImplementedException(); }
		public int GetWorkflowStateTransitionIDByAlias(string a0) { throw new NotImplementedException(); }
		public StateTransitionsForClient GetWorkflowStateTransitions(int a0, TypedValue a1) { throw new NotImplementedException(); }
		public string GetWorkflowStateTransitionsAsJSON(int a0, object a1, ObjVer a2) { throw new NotImplementedException(); }
		public StateTransitionsForClient GetWorkflowStateTransitionsEx(int a0, TypedValue a1, ObjVer a2) { throw new NotImplementedException(); }
		public States GetWorkflowStates(int a0, TypedValue a1) { throw new NotImplementedException(); }
		public States GetWorkflowStatesEx(int a0, TypedValue a1, ObjVer a2) { throw new NotImplementedException(); }
		public void GetWorkflowsAsValueListItems(bool a0) { throw new NotImplementedException(); }
		public Workflows GetWorkflowsForClient(bool a0) { throw new NotImplementedException(); }
	}
	public class VaultsOnServer
	{

	}
	public abstract class VersionCommentBase { public PropertyValue VersionComment { get; set; } }
	public class VersionComment : VersionCommentBase
	{
		public string GetValueAsUnlocalizedText() { throw new NotImplementedException(); }
		public PropertyValue LastModifiedBy { get; set; }
		public ObjVer ObjVer { get; set; }
		public int PropertyDef { get; set; }
		public PropertyValue StatusChanged { get; set; }
		public TypedValue TypedValue { get; set; }
	}
	public class VersionComments
	{
		public int Count { get; set; }
	}
	public class View
	{
		public bool Common { get; set; }
		public bool HasParent { get; set; }
		public int ID { get; set; }
		public object Levels { get; set; }
		public string Name { get; set; }
		public int Parent { get; set; }
		public SearchConditions SearchConditions { get; set; }
		public ViewLocation ViewLocation { get; set; }
		public object ViewType { get; set; }
		public bool Visible { get; set; }
	}
	public class ViewClass : View
	{

	}
	public class ViewLocation
	{
		public TypedValue OverlappedFolder { get; set; }
		public bool Overlapping { get; set; }
		public object ParentFolder { get; set; }
	}
	public class Views
	{

	}
	public class Workflow
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public int ObjectClass { get; set; }
	}
	public class Workflows
	{

	}
}
