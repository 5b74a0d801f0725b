#pragma warning disable 1591

namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {
        
        internal static string Client_Listing_RelatedObjectHierarchy_GroupingLabels_RuleName__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_GroupingLabels_RuleName__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_GroupingLabels_RuleName__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_GroupingLabels_RuleName__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_GroupingLabels_View__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_GroupingLabels_View__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_GroupingLabels_View__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_GroupingLabels_View__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_CanShow__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_CanShow__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_CanShow__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_CanShow__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_Enabled__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_Enabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_Enabled__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_Enabled__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_MainObjectType__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_MainObjectType__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_MainObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_MainObjectType__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_MainObjectType__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_MainObjectType__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_ParentOfMainObjectType__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_ParentOfMainObjectType__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_ParentOfMainObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_ParentOfMainObjectT" +
                        "ype__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_ParentOfMainObjectType__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_ParentOfMainObjectT" +
                        "ype__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_RuleName__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_RuleName__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_RuleName__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_RuleName__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_View__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_View__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_View__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_HierarchicalTreeVisibility_View__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_CanShow__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_CanShow__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_CanShow__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_CanShow__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_Enabled__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_Enabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_Enabled__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_Enabled__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_MainObjectType__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_MainObjectType__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_MainObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_MainObjectType__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_MainObjectType__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_MainObjectType__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_ParentOfMainObjectType__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_ParentOfMainObjectType__Ch" +
                        "ildLabel", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_ParentOfMainObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_ParentOfMainObjectType__He" +
                        "lpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_ParentOfMainObjectType__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_ParentOfMainObjectType__La" +
                        "bel", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RelatedObjectType__ChildLabel {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RelatedObjectType__ChildLab" +
                        "el", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RelatedObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RelatedObjectType__HelpText" +
                        "", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RelatedObjectType__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RelatedObjectType__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RuleName__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RuleName__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RuleName__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_RuleName__Label", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_View__HelpText {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_View__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_View__Label {
            get {
                return ResourceManager.GetString("Client_Listing_RelatedObjectHierarchy_ObjectCreationLinks_View__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AppendCurrentUserToMonitoredByList__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AppendCurrentUserToMonitoredByList__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AppendCurrentUserToMonitoredByList__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AppendCurrentUserToMonitoredByList__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_AskForConfirmation__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_AskForConfirmation__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_AskForConfirmation__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_AskForConfirmation__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_AutoFillEmptyFieldsOnly__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_AutoFillEmptyFieldsOnly__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_AutoFillEmptyFieldsOnly__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_AutoFillEmptyFieldsOnly__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_AutoFillLookupsOnly__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_AutoFillLookupsOnly__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_AutoFillLookupsOnly__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_AutoFillLookupsOnly__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_Enabled__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_Enabled__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_Enabled__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_Enabled__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_ExcludedPropertyDefs__ChildLabel {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_ExcludedPropertyDefs__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_ExcludedPropertyDefs__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_ExcludedPropertyDefs__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_ExcludedPropertyDefs__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_ExcludedPropertyDefs__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_ExcludedSourcePropertyDefs__ChildLabel {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_ExcludedSourcePropertyDefs__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_ExcludedSourcePropertyDefs__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_ExcludedSourcePropertyDefs__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_ExcludedSourcePropertyDefs__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_ExcludedSourcePropertyDefs__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_IncludedPropertyDefs__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_IncludedPropertyDefs__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_IncludedPropertyDefs__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_IncludedPropertyDefs__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_UseAppendWithMultiSelectLookups__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_UseAppendWithMultiSelectLookups__HelpTe" +
                        "xt", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_AutomaticPropertyFilling_UseAppendWithMultiSelectLookups__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_AutomaticPropertyFilling_UseAppendWithMultiSelectLookups__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_DoNotShowMetadataInBottomPane__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_DoNotShowMetadataInBottomPane__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_DoNotShowMetadataInBottomPane__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_DoNotShowMetadataInBottomPane__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_EnableSingleMetadataPopupMode__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_EnableSingleMetadataPopupMode__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_EnableSingleMetadataPopupMode__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_EnableSingleMetadataPopupMode__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_AlwaysHiddenPropertyDefs__ChildLabel {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_AlwaysHiddenPropertyDefs__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_AlwaysHiddenPropertyDefs__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_AlwaysHiddenPropertyDefs__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_AlwaysHiddenPropertyDefs__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_AlwaysHiddenPropertyDefs__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_AlwaysVisiblePropertyDefs__ChildLabel {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_AlwaysVisiblePropertyDefs__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_AlwaysVisiblePropertyDefs__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_AlwaysVisiblePropertyDefs__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_AlwaysVisiblePropertyDefs__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_AlwaysVisiblePropertyDefs__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_MaximumAllowedValuesInMultiSelectLookup__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_MaximumAllowedValuesInMultiSelectLookup__HelpTe" +
                        "xt", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HiddenProperties_MaximumAllowedValuesInMultiSelectLookup__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HiddenProperties_MaximumAllowedValuesInMultiSelectLookup__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HideDefaultPropertyOfObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HideDefaultPropertyOfObjectType__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_HideDefaultPropertyOfObjectType__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_HideDefaultPropertyOfObjectType__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_PropertyPrefilling__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_PropertyPrefilling__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_PropertyPrefilling__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_PropertyPrefilling__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_PropertyPrefilling_PrefillingEnabledObjectTypeIDs__ChildLabel {
            get {
                return ResourceManager.GetString("Client_MetadataCard_PropertyPrefilling_PrefillingEnabledObjectTypeIDs__ChildLabel", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_PropertyPrefilling_PrefillingEnabledObjectTypeIDs__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_PropertyPrefilling_PrefillingEnabledObjectTypeIDs__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_PropertyPrefilling_PrefillingEnabledObjectTypeIDs__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_PropertyPrefilling_PrefillingEnabledObjectTypeIDs__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ShowRawAssignedToAndCompletedBy__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ShowRawAssignedToAndCompletedBy__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ShowRawAssignedToAndCompletedBy__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ShowRawAssignedToAndCompletedBy__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_SuggestImmediateCheckInForMultiFileDocuments__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_SuggestImmediateCheckInForMultiFileDocuments__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_SuggestImmediateCheckInForMultiFileDocuments__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_SuggestImmediateCheckInForMultiFileDocuments__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_UseValueSuggestions__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_UseValueSuggestions__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_UseValueSuggestions__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_UseValueSuggestions__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ValueListBasedProperties__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ValueListBasedProperties__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ValueListBasedProperties__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ValueListBasedProperties__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ValueListBasedProperties_CanShowFilteringIndicatorInLookupControl__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ValueListBasedProperties_CanShowFilteringIndicatorInLookupControl" +
                        "__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ValueListBasedProperties_CanShowFilteringIndicatorInLookupControl__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ValueListBasedProperties_CanShowFilteringIndicatorInLookupContro" +
                        "l__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ValueListBasedProperties_MaxValueListItemsInLookupListing__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ValueListBasedProperties_MaxValueListItemsInLookupListing__HelpT" +
                        "ext", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_ValueListBasedProperties_MaxValueListItemsInLookupListing__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_ValueListBasedProperties_MaxValueListItemsInLookupListing__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_ChangePermissions__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_ChangePermissions__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_Edit__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_Edit__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_None__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_None__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_Read__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_LostObjectAccessWarningFlags_Read__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_ShowLosingIndividualAccessesWarning__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_ShowLosingIndividualAccessesWarning__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_ShowLosingIndividualAccessesWarning__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_ShowLosingIndividualAccessesWarning__Label", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_ShowNoFullControlWarning__HelpText {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_ShowNoFullControlWarning__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_MetadataCard_Warnings_ShowNoFullControlWarning__Label {
            get {
                return ResourceManager.GetString("Client_MetadataCard_Warnings_ShowNoFullControlWarning__Label", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog__HelpText {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog__Label {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog__Label", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog_MaxCount__HelpText {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog_MaxCount__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog_MaxCount__Label {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog_MaxCount__Label", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog_ObjectType__HelpText {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog_ObjectType__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog_ObjectType__Label {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog_ObjectType__Label", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog_Templates__HelpText {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog_Templates__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_RecentTemplatesDialog_Templates__Label {
            get {
                return ResourceManager.GetString("Client_RecentTemplatesDialog_Templates__Label", resourceCulture);
            }
        }
        
        internal static string Client_RelatedObjectsSearch__HelpText {
            get {
                return ResourceManager.GetString("Client_RelatedObjectsSearch__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_RelatedObjectsSearch__Label {
            get {
                return ResourceManager.GetString("Client_RelatedObjectsSearch__Label", resourceCulture);
            }
        }
        
        internal static string Client_RelatedObjectsSearch_DisableLookingAllObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("Client_RelatedObjectsSearch_DisableLookingAllObjectTypes__HelpText", resourceCulture);
            }
        }
        
        internal static string Client_RelatedObjectsSearch_DisableLookingAllObjectTypes__Label {
            get {
                return ResourceManager.GetString("Client_RelatedObjectsSearch_DisableLookingAllObjectTypes__Label", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
