// Stand-in for the document server's COM API (MFilesAPI): the enumerations the callers use, numbered as the callers rely on.
using System;

namespace MFilesAPI
{
	public enum MFAdditionalClassInfoType { MFAdditionalClassInfoTypeNone = 0, MFAdditionalClassInfoTypeAssignment = 1 }

	public enum MFApplicationLicenseStatus
	{
		MFApplicationLicenseStatusNotInstalled = 0, MFApplicationLicenseStatusInstalled = 1, MFApplicationLicenseStatusValid = 2,
		MFApplicationLicenseStatusGracePeriod = 3, MFApplicationLicenseStatusInvalid = 4, MFApplicationLicenseStatusNoLicenseNeeded = 5
	}

	public enum MFAssignmentType { MFAssignmentTypeNone = 0, MFAssignmentTypeTasks = 1, MFAssignmentTypeApprovalRequests = 2 }

	public enum MFAuthType
	{
		MFAuthTypeUnknown = 0, MFAuthTypeLoggedOnWindowsUser = 1, MFAuthTypeSpecificWindowsUser = 2, MFAuthTypeSpecificMFilesUser = 3
	}

	public enum MFAutomaticValueType { MFAutomaticValueTypeNone = 0, MFAutomaticValueTypeAutoNumberSimple = 1 }

	public enum MFBuiltInObjectType
	{
		MFBuiltInObjectTypeDocument = 0, MFBuiltInObjectTypeDocumentCollection = 9, MFBuiltInObjectTypeAssignment = 10
	}

	// Property definition IDs; 004 also writes them as numbers (20, 21, 22, 33, 36, 37, 38, 39, 100).
	public enum MFBuiltInPropertyDef
	{
		MFBuiltInPropertyDefNameOrTitle = 0, MFBuiltInPropertyDefCreated = 20, MFBuiltInPropertyDefLastModified = 21,
		MFBuiltInPropertyDefSingleFileObject = 22, MFBuiltInPropertyDefSingleFile = 22, MFBuiltInPropertyDefLastModifiedBy = 23,
		MFBuiltInPropertyDefCreatedBy = 25, MFBuiltInPropertyDefDeleted = 27, MFBuiltInPropertyDefVersionComment = 33,
		MFBuiltInPropertyDefAdditionalClasses = 36, MFBuiltInPropertyDefIsTemplate = 37, MFBuiltInPropertyDefWorkflow = 38,
		MFBuiltInPropertyDefState = 39, MFBuiltInPropertyDefAssignedTo = 44, MFBuiltInPropertyDefMarkedAsComplete = 45,
		MFBuiltInPropertyDefMarkedAsRejected = 46, MFBuiltInPropertyDefClass = 100
	}

	// Value list IDs; 011 and 004 ask for users by list 6.
	public enum MFBuiltInValueList
	{
		MFBuiltInValueListClasses = 1, MFBuiltInValueListUsers = 6, MFBuiltInValueListWorkflows = 7, MFBuiltInValueListStates = 8,
		MFBuiltInValueListUserGroups = 16
	}

	// View IDs as 004 opens them ("V14" recently accessed, "V15" favorites, "V5" checked out, "V7" inbox).
	public enum MFBuiltInView
	{
		MFBuiltInViewCheckedOutToCurrentUser = 5, MFBuiltInViewInbox = 7, MFBuiltInViewAssignedToMe = 9,
		MFBuiltInViewRecentlyAccessedByMe = 14, MFBuiltInViewFavorites = 15
	}

	public enum MFClientType { MFClientTypeUnknown = 0, MFClientTypeWeb = 1 }

	public enum MFConditionType
	{
		MFConditionTypeEqual = 1, MFConditionTypeNotEqual = 2, MFConditionTypeGreaterThan = 3, MFConditionTypeLessThan = 4,
		MFConditionTypeGreaterThanOrEqual = 5, MFConditionTypeLessThanOrEqual = 6, MFConditionTypeContains = 7,
		MFConditionTypeDoesNotContain = 8, MFConditionTypeStartsWith = 9, MFConditionTypeDoesNotStartWith = 10,
		MFConditionTypeMatchesWildcardPattern = 11, MFConditionTypeDoesNotMatchWildcardPattern = 12
	}

	public enum MFContentType { MFContentTypeNoContent = 0, MFContentTypeGeneric = 1 }

	public enum MFDataFunction
	{
		MFDataFunctionNoOp = 0, MFDataFunctionNone = 0, MFDataFunctionNoFunction = 0, MFDataFunctionMonth = 1, MFDataFunctionYearAndMonth = 2,
		MFDataFunctionDaysFrom = 3, MFDataFunctionDaysTo = 4, MFDataFunctionFirstCharAlphabetically = 5,
		MFDataFunctionFirstCharIgnoreSpacesAlphabetically = 6
	}

	public enum MFDataType
	{
		MFDatatypeUninitialized = 0, MFDatatypeText = 1, MFDatatypeInteger = 2, MFDatatypeFloating = 3, MFDatatypeDate = 5,
		MFDatatypeTime = 6, MFDatatypeTimestamp = 7, MFDatatypeBoolean = 8, MFDatatypeLookup = 9,
		MFDatatypeMultiSelectLookup = 10, MFDatatypeInteger64 = 11, MFDatatypeFILETIME = 12,
		MFDatatypeMultiLineText = 13, MFDatatypeACL = 14
	}

	public enum MFDependencyRelation { MFDependencyRelationNone = 0, MFDependencyRelationFilterByOwner = 1 }

	public enum MFExtensionAuthenticationSpecialUserType
	{
		MFExtensionAuthenticationSpecialUserTypeNone = 0, MFExtensionAuthenticationSpecialUserTypeCommon = 1
	}

	public enum MFExternalDBRefreshType { MFExternalDBRefreshTypeNone = 0, MFExternalDBRefreshTypeFull = 1, MFExternalDBRefreshTypeQuick = 2 }

	public enum MFFileFormat { MFFileFormatNative = 0, MFFileFormatPDF = 1, MFFileFormatDisplayPDFOnly = 2 }

	public enum MFFileInformationType { MFFileInformationNoExtraction = 0, MFFileInformationTypeEmailMessage = 1 }

	public enum MFFileVerVersionType { MFFileVerVersionTypeUninitialized = 0, MFFileVerVersionTypeLatest = 1, MFFileVerVersionTypeSpecific = 2 }

	public enum MFFolderContentItemType
	{
		MFFolderContentItemTypeUnknown = 0, MFFolderContentItemTypeViewFolder = 1, MFFolderContentItemTypePropertyFolder = 2,
		MFFolderContentItemTypeTraditionalFolder = 3, MFFolderContentItemTypeObjectVersion = 4, MFFolderContentItemTypeExternalView = 5
	}

	public enum MFFolderDefType
	{
		MFFolderDefTypeViewFolder = 1, MFFolderDefTypePropertyFolder = 2, MFFolderDefTypeTraditionalFolder = 3,
		MFFolderDefTypeSearchResults = 4, MFFolderDefTypeSearchFolder = 4, MFFolderDefTypeExternalView = 5
	}

	[Flags]
	public enum MFFolderListingColumnFlags { MFFolderListingColumnFlagsNone = 0 }

	public enum MFFolderUIStateLocationType
	{
		MFFolderUIStateLocationTypeBaseRoot = 0, MFFolderUIStateLocationTypeSearch = 1, MFFolderUIStateLocationTypeHistoryView = 2,
		MFFolderUIStateLocationTypeRelationships = 3, MFFolderUIStateLocationTypeRelationshipView = 4,
		MFFolderUIStateLocationTypeCollectionMemberView = 5
	}

	[Flags]
	public enum MFFullTextSearchFlags
	{
		MFFullTextSearchFlagsNone = 0, MFFullTextSearchFlagNameValue = 1, MFFullTextSearchFlagFileName = 2, MFFullTextSearchFlagAnyWords = 4,
		MFFullTextSearchFlagNormalQuickSearch = 8, MFFullTextSearchFlagAllWords = 16
	}

	public enum MFLatestSpecificBehavior { MFLatestSpecificBehaviorAutomatic = 0, MFLatestSpecificBehaviorLatest = 1, MFLatestSpecificBehaviorSpecific = 2 }

	public enum MFLicenseType { MFLicenseTypeNone = 0, MFLicenseTypeNamedUserLicense = 1 }

	public enum MFLoginAccountType { MFLoginAccountTypeWindows = 1, MFLoginAccountTypeMFiles = 2 }

	public enum MFMetadataStructureItem
	{
		MFMetadataStructureItemNone = 0, MFMetadataStructureItemObjectType = 1, MFMetadataStructureItemPropertyDef = 2,
		MFMetadataStructureItemClass = 3, MFMetadataStructureItemValueList = 4, MFMetadataStructureItemWorkflow = 5,
		MFMetadataStructureItemState = 6, MFMetadataStructureItemStateTransition = 7
	}

	public enum MFMetadataSyncFormat { MFMetadataSyncFormatWord = 1, MFMetadataSyncFormatExcel = 2 }

	// The server's configuration store answers the registry, configuration and configuration-ID types alike (see VaultNamedValueStorageOperations).
	public enum MFNamedValueType
	{
		MFUserData = 0, MFConfigurationValue = 1, MFSystemAdminConfiguration = 2, MFAdminConfiguration = 3, MFRegistryValue = 4,
		MFUserAccountSpecific = 5, MFNamedValueTypeVaultCached = 6, MFNamedValueTypeFavoriteView = 7, MFNamedValueTypeConfigurationID = 8,
		MFNamedValueTypeNoInheritance = 9
	}

	[Flags]
	public enum MFObjectAccess
	{
		MFObjectAccessRead = 1, MFObjectAccessEdit = 2, MFObjectAccessChangePermissions = 4, MFObjectAccessDelete = 8, MFObjectAccessAttachObjects = 16
	}

	[Flags]
	public enum MFObjectCapabilityFlag
	{
		MFObjectCapabilityFlagNone = 0, MFObjectCapabilityFlagEdit = 1, MFObjectCapabilityFlagModifyNonCheckoutProperties = 2,
		MFObjectCapabilityFlagSingleFileObj = 4
	}

	[Flags]
	public enum MFObjectOperationFlags { MFObjectOperationFlagNone = 0, MFObjectOperationFlagsNone = 0, MFObjectOperationFlagRetainName = 1 }

	[Flags]
	public enum MFObjectVersionFlag { MFObjectVersionFlagNone = 0, MFObjectVersionFlagCheckedOut = 1 }

	public enum MFObjVerVersionType
	{
		MFObjVerVersionTypeNull = 0, MFObjVerVersionTypeLatest = 1, MFObjVerVersionTypeSpecific = 2, MFObjVerVersionTypeExplicitLatest = 3
	}

	public enum MFParentChildBehavior { MFParentChildBehaviorNone = 0, MFParentChildBehaviorIncludeChildValues = 1 }

	public enum MFPermission { MFPermissionNotSet = 0, MFPermissionAllow = 1, MFPermissionDeny = 2 }

	public enum MFPredefinedSearchFilterType { MFPredefinedSearchFilterTypeNone = 0, MFPredefinedSearchFilterTypeDocuments = 1 }

	[Flags]
	public enum MFPropertyDefAccess { MFPropertyDefAccessRead = 1, MFPropertyDefAccessEdit = 2 }

	[Flags]
	public enum MFRelationshipsMode
	{
		MFRelationshipsModeFromThisObject = 1, MFRelationshipsModeFrom = 1, MFRelationshipsModeToThisObject = 2, MFRelationshipsModeTo = 2,
		MFRelationshipsModeAll = 3, MFRelationshipsModeBoth = 3
	}

	[Flags]
	public enum MFSearchFlags
	{
		MFSearchFlagNone = 0, MFSearchFlagLookAllObjectTypes = 1, MFSearchFlagDisableRelevancyRanking = 2, MFSearchFlagReturnLatestVisibleVersion = 4,
		MFSearchFlagReturnSpecificObjectVersion = 8, MFSearchFlagReturnUnmanagedFiles = 16, MFSearchFlagDistributedSearch = 32
	}

	public enum MFServerConnection { MFServerConnectionAuthenticated = 0, MFServerConnectionAnonymous = 1 }

	[Flags]
	public enum MFServerLoginAccountRole { MFServerLoginAccountRoleNone = 0, MFServerLoginAccountRoleLogIn = 1, MFServerLoginAccountRoleSystemAdministrator = 2 }

	// The same roles as MFServerLoginAccountRole, the type of LoginAccount.ServerRoles.
	[Flags]
	public enum MFLoginServerRole { MFLoginServerRoleNone = 0, MFLoginServerRoleLogIn = 1, MFLoginServerRoleSystemAdministrator = 2 }

	public enum MFSharedLinkType { MFSharedLinkTypeStandard = 0, MFSharedLinkTypePermissionControlled = 1 }

	[Flags]
	public enum MFSpecialObjectFlag { MFSpecialObjectFlagNone = 0, MFSpecialObjectFlagTemplate = 1 }

	public enum MFStatusType
	{
		MFStatusTypeObjectTypeID = 1, MFStatusTypeObjectID = 2, MFStatusTypeDeleted = 3, MFStatusTypeCheckedOutTo = 4, MFStatusTypeExtID = 5
	}

	public enum MFUpdateType { MFUpdateTypeNormal = 0, MFUpdateTypeIgnore = 1 }

	[Flags]
	public enum MFUserAccountVaultRole
	{
		MFUserAccountVaultRoleNone = 0, MFUserAccountVaultRoleDefaultRoles = 1, MFUserAccountVaultRoleFullControl = 2
	}

	public enum MFValueListItemPropertyDef
	{
		MFValueListItemPropertyDefName = 1, MFValueListItemPropertyDefOwner = 2, MFValueListItemPropertyDefDeleted = 3,
		MFValueListItemPropertyDefExtID = 4, MFValueListItemPropertyDefExternalID = 4
	}

	public enum MFValueListSortingType { MFValueListSortingTypeByName = 0, MFValueListSortingTypeExtId = 1 }

	[Flags]
	public enum MFVaultAccess { MFVaultAccessNone = 0, MFVaultAccessDestroyObjects = 1, MFVaultAccessFullControl = 2 }

	public enum MFViewType
	{
		MFViewTypeNormal = 0, MFViewTypeSearch = 1, MFViewTypeDisplayOnlyCreatableViews = 2
	}

	public enum MFilesURLType { MFilesURLTypeShow = 0, MFilesURLTypeOpen = 1 }

	public enum MFExtApplicationPlatform { MFExtApplicationPlatformWeb = 1 }

	public enum MFExpressionType
	{
		MFExpressionTypeUninitialized = 0, MFExpressionTypePropertyValue = 1, MFExpressionTypeStatusValue = 2, MFExpressionTypeFileValue = 3,
		MFExpressionTypeTypedValue = 4, MFExpressionTypeAnyField = 5, MFExpressionTypeValueListItem = 6
	}

	public enum MFViewCategory { MFViewCategoryUser = 0, MFViewCategoryCommon = 1, MFViewCategoryAll = 2 }

	// Listing settings that the web client's scripts read by name.
	public enum MFFolderListingViewMode { MFFolderListingViewModeDetails = 0, MFFolderListingViewModeThumbnails = 1 }

	public enum MFFolderListingItemGroupingMode { MFFolderListingItemGroupingModeNone = 0, MFFolderListingItemGroupingModeGroupObjectsByObjectType = 1 }

	public enum MFFolderColumnId { MFFolderColumnIdName = 0, MFFolderColumnIdSize = -1, MFFolderColumnIdType = -2 }

	public enum MFACLEnforcingMode { MFACLEnforcingModeNone = 0, MFACLEnforcingModeAutomatic = 1 }

	public enum MFFileSizePrecision { MFFileSizePrecisionExact = 0, MFFileSizePrecisionEstimatedFast = 1 }

	public enum MFACLMode { MFACLModeSimple = 0, MFACLModeAutomaticPermissionsWithComponents = 1 }

	[Flags]
	public enum MFObjectTypeAccess { MFObjectTypeAccessSeeObjects = 1, MFObjectTypeAccessCreateNewObject = 2 }
}
