/*
 * Exposes localized text entries as static string properties, and each getter reads one entry from
 * ResourceManager by a fixed key, passing resourceCulture. Every key literal spells out its
 * property name exactly. Single underscores separate path segments, and a double underscore comes
 * before a final Label, HelpText or ChildLabel part, so most entries come in Label and HelpText
 * pairs that share one segment path. No property keeps its result between reads, so each read does
 * a fresh lookup and the text follows whatever resourceCulture holds at that moment.
 */
namespace CyviRel.VaultSettingsManager.Resources {
    internal partial class TextResources {

        /// <summary>
        /// Reads the HelpText entry for the ArchiveAllowDropoutsInOriginalVaultUponRestore path.
        /// The key literal runs onto a second line through a + join, and the joined compile-time
        /// constant equals the property name, so the line break has no effect on the lookup.
        /// </summary>
        internal static string Replication_Importing_ArchiveAllowDropoutsInOriginalVaultUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAllowDropoutsInOriginalVaultUponRestore__HelpText" +
                        "", resourceCulture);
            }
        }

        /// <summary>
        /// Label half of the pair above. Both keys share the segment path and differ only in the
        /// suffix after the double underscore, so renaming the resource entry for one leaves the
        /// other still resolving.
        /// </summary>
        internal static string Replication_Importing_ArchiveAllowDropoutsInOriginalVaultUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAllowDropoutsInOriginalVaultUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// The key is written as "...__HelpT" + "ext". The two constants join at compile time into
        /// ...UponRestore__HelpText, exactly the property name, so a text search for the full key
        /// will not find it on this line.
        /// </summary>
        internal static string Replication_Importing_ArchiveAllowUpdatingStructureItemIdentitiesUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAllowUpdatingStructureItemIdentitiesUponRestore__HelpT" +
                        "ext", resourceCulture);
            }
        }

        /// <summary>
        /// The key is again two literals joined by +. The result is a single constant that ends in
        /// __Label and matches the property name in full.
        /// </summary>
        internal static string Replication_Importing_ArchiveAllowUpdatingStructureItemIdentitiesUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAllowUpdatingStructureItemIdentitiesUponRestore__Label" +
                        "", resourceCulture);
            }
        }

        /// <summary>
        /// Unlike the two entries above, this key is one unbroken literal. The lookup is the same
        /// either way, because joining string constants happens at compile time.
        /// </summary>
        internal static string Replication_Importing_ArchiveAllowUpdatingVersionIdentitiesUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAllowUpdatingVersionIdentitiesUponRestore__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Passes resourceCulture instead of leaving the culture unspecified, so the returned text
        /// depends on what resourceCulture holds at the moment this getter runs.
        /// </summary>
        internal static string Replication_Importing_ArchiveAllowUpdatingVersionIdentitiesUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAllowUpdatingVersionIdentitiesUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Nothing is stored between reads, and every access repeats the lookup. A caller that
        /// needs the same string across a culture change has to keep its own copy.
        /// </summary>
        internal static string Replication_Importing_ArchiveAvoidReportingSkippedViewsUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAvoidReportingSkippedViewsUponRestore__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Returns the lookup result as it comes, with no default text of its own. Whatever
        /// GetString yields for a key it cannot resolve reaches the caller unchanged.
        /// </summary>
        internal static string Replication_Importing_ArchiveAvoidReportingSkippedViewsUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveAvoidReportingSkippedViewsUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// One of the few keys with a ChildLabel suffix. Here it sits beside a Label and a HelpText
        /// for the same path, which gives ArchiveExcludePropertiesUponRestore three strings.
        /// </summary>
        internal static string Replication_Importing_ArchiveExcludePropertiesUponRestore__ChildLabel {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveExcludePropertiesUponRestore__ChildLabel", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveExcludePropertiesUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveExcludePropertiesUponRestore__HelpText", resourceCulture);
            }
        }

        /// <summary>
        /// Shares everything before the double underscore with the ChildLabel and HelpText above.
        /// That shared prefix is the only thing tying the three together, since no code links the
        /// properties.
        /// </summary>
        internal static string Replication_Importing_ArchiveExcludePropertiesUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveExcludePropertiesUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// The getter is the only code path to this text, so changing the key literal here
        /// redirects every caller of the property at once.
        /// </summary>
        internal static string Replication_Importing_ArchiveIgnoreConflictsUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveIgnoreConflictsUponRestore__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveIgnoreConflictsUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveIgnoreConflictsUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// The segment path is used verbatim as the key prefix. The literal must match the resource
        /// entry's name, so any spelling change has to be made the same way in the resource data.
        /// </summary>
        internal static string Replication_Importing_ArchiveIgnoreConnectionStringFromPackageUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveIgnoreConnectionStringFromPackageUponRestore__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveIgnoreConnectionStringFromPackageUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveIgnoreConnectionStringFromPackageUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Paired with the Label below. The two strings come from two separate properties, so a
        /// caller that wants both performs two lookups.
        /// </summary>
        internal static string Replication_Importing_ArchiveIgnoreScriptsFromPackageUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveIgnoreScriptsFromPackageUponRestore__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveIgnoreScriptsFromPackageUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveIgnoreScriptsFromPackageUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// This path ends in ForStructure rather than the UponRestore ending of its neighbours. The
        /// name is used as it stands and changes nothing in how the lookup works.
        /// </summary>
        internal static string Replication_Importing_ArchiveImportWithConfigurationModeForStructure__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveImportWithConfigurationModeForStructure__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveImportWithConfigurationModeForStructure__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveImportWithConfigurationModeForStructure__Label", resourceCulture);
            }
        }

        /// <summary>
        /// HelpText for ArchiveKeepSummaryReportUponRestore. A similarly named
        /// ArchiveSkipSummaryReportUponRestore pair follows further down, but the keys are
        /// unrelated strings.
        /// </summary>
        internal static string Replication_Importing_ArchiveKeepSummaryReportUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveKeepSummaryReportUponRestore__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveKeepSummaryReportUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveKeepSummaryReportUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ArchiveRestoreWriteEventLog lacks the UponRestore ending. As everywhere here, the
        /// property name and the key literal are identical, and that is the rule to keep when
        /// adding entries.
        /// </summary>
        internal static string Replication_Importing_ArchiveRestoreWriteEventLog__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveRestoreWriteEventLog__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveRestoreWriteEventLog__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveRestoreWriteEventLog__Label", resourceCulture);
            }
        }

        /// <summary>
        /// A separate key from the KeepSummaryReport pair above. Nothing in this class relates the
        /// two, so each lookup stands on its own.
        /// </summary>
        internal static string Replication_Importing_ArchiveSkipSummaryReportUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveSkipSummaryReportUponRestore__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveSkipSummaryReportUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveSkipSummaryReportUponRestore__Label", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveUseStrictDependencyCheckUponRestore__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveUseStrictDependencyCheckUponRestore__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ArchiveUseStrictDependencyCheckUponRestore__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ArchiveUseStrictDependencyCheckUponRestore__Label", resourceCulture);
            }
        }

        /// <summary>
        /// First Replication_Importing key that does not begin with Archive. The prefix is only
        /// text to the lookup, so grouping keys by prefix has no effect at run time.
        /// </summary>
        internal static string Replication_Importing_ReportLockConflictsToEventLog__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_ReportLockConflictsToEventLog__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_ReportLockConflictsToEventLog__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_ReportLockConflictsToEventLog__Label", resourceCulture);
            }
        }

        internal static string Replication_Importing_RequireChecksumsForFilesDuringImport__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_RequireChecksumsForFilesDuringImport__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_RequireChecksumsForFilesDuringImport__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_RequireChecksumsForFilesDuringImport__Label", resourceCulture);
            }
        }

        /// <summary>
        /// The getter returns a string whatever the segment name suggests, because this class
        /// yields only text entries and does no parsing or conversion.
        /// </summary>
        internal static string Replication_Importing_RestoreFromArchiveBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_RestoreFromArchiveBatchSize__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_RestoreFromArchiveBatchSize__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_RestoreFromArchiveBatchSize__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel for RestorePropertiesWithSpecificUser. The path also has the child segments
        /// PropDef and User, each with its own Label and HelpText, so this path spans seven keys in
        /// all.
        /// </summary>
        internal static string Replication_Importing_RestorePropertiesWithSpecificUser__ChildLabel {
            get {
                return ResourceManager.GetString("Replication_Importing_RestorePropertiesWithSpecificUser__ChildLabel", resourceCulture);
            }
        }

        internal static string Replication_Importing_RestorePropertiesWithSpecificUser__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_RestorePropertiesWithSpecificUser__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_RestorePropertiesWithSpecificUser__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_RestorePropertiesWithSpecificUser__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Adds PropDef as one more single-underscore segment. Only the double underscore marks
        /// where the suffix begins, so the key splits into Replication / Importing /
        /// RestorePropertiesWithSpecificUser / PropDef plus HelpText.
        /// </summary>
        internal static string Replication_Importing_RestorePropertiesWithSpecificUser_PropDef__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_RestorePropertiesWithSpecificUser_PropDef__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_RestorePropertiesWithSpecificUser_PropDef__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_RestorePropertiesWithSpecificUser_PropDef__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Sibling of PropDef at the same depth. The key
        /// Replication_Importing_RestorePropertiesWithSpecificUser_User__HelpText divides at __
        /// into a path ending in User and the suffix HelpText.
        /// </summary>
        internal static string Replication_Importing_RestorePropertiesWithSpecificUser_User__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_RestorePropertiesWithSpecificUser_User__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_RestorePropertiesWithSpecificUser_User__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_RestorePropertiesWithSpecificUser_User__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Parent path for the StructureMapping entries that follow. Its own keys end right after
        /// StructureMapping, while each child key appends one more segment, such as
        /// MetadataStructureMappingWithAlias.
        /// </summary>
        internal static string Replication_Importing_StructureMapping__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping__Label", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_MetadataStructureMappingWithAlias__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_MetadataStructureMappingWithAlias__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_MetadataStructureMappingWithAlias__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_MetadataStructureMappingWithAlias__Label", resourceCulture);
            }
        }

        /// <summary>
        /// A split literal, "...__HelpTe" + "xt". The joined key ends in
        /// MetadataStructureMappingWithIdAndName__HelpText and equals the property name, though
        /// neither piece does on its own.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_MetadataStructureMappingWithIdAndName__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_MetadataStructureMappingWithIdAndName__HelpTe" +
                        "xt", resourceCulture);
            }
        }

        /// <summary>
        /// Two literals joined by + that form a key ending in __Label. Together with the HelpText
        /// above, this completes the WithIdAndName pair.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_MetadataStructureMappingWithIdAndName__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_MetadataStructureMappingWithIdAndName__Label" +
                        "", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_MetadataStructureMappingWithName__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_MetadataStructureMappingWithName__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_MetadataStructureMappingWithName__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_MetadataStructureMappingWithName__Label", resourceCulture);
            }
        }

        /// <summary>
        /// PreferAliasOverGuid opens a deeper group. The keys below add For segments such as
        /// ForClass and ForUser, and each makes a Label and HelpText pair one level under this
        /// path.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid__Label", resourceCulture);
            }
        }

        /// <summary>
        /// First of seven For-segment children under PreferAliasOverGuid. With the parent pair,
        /// this group counts sixteen keys, all read the same way.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClass__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClass__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClass__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClass__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ForClassGroup extends ForClass by one word, but the keys are whole, separate strings, so
        /// looking up one never returns the other's text.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClassGroup__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClassGroup__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClassGroup__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForClassGroup__Label", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForState__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForState__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForState__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForState__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Split literal again, "...__HelpTe" + "xt". The joined key is
        /// Replication_Importing_StructureMapping_PreferAliasOverGuid_ForStateTransition__HelpText.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForStateTransition__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForStateTransition__HelpTe" +
                        "xt", resourceCulture);
            }
        }

        /// <summary>
        /// Label key built from two literals. With the HelpText above, it completes the
        /// ForStateTransition pair.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForStateTransition__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForStateTransition__Label" +
                        "", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUser__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUser__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUser__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUser__Label", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUserGroup__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUserGroup__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUserGroup__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForUserGroup__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Last For-segment pair under PreferAliasOverGuid. The keys after it leave the Importing
        /// path and begin with Replication_PreferAliasOverGuidBehavior.
        /// </summary>
        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForWorkflow__HelpText {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForWorkflow__HelpText", resourceCulture);
            }
        }

        internal static string Replication_Importing_StructureMapping_PreferAliasOverGuid_ForWorkflow__Label {
            get {
                return ResourceManager.GetString("Replication_Importing_StructureMapping_PreferAliasOverGuid_ForWorkflow__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Start of the PreferAliasOverGuidBehavior group. Its four child segments,
        /// MappingAndHarmonization, MappingAndHarmonizationFullOnly, MappingOnly and None, each get
        /// a Label and HelpText pair.
        /// </summary>
        internal static string Replication_PreferAliasOverGuidBehavior_MappingAndHarmonization__HelpText {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_MappingAndHarmonization__HelpText", resourceCulture);
            }
        }

        internal static string Replication_PreferAliasOverGuidBehavior_MappingAndHarmonization__Label {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_MappingAndHarmonization__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Shares a prefix with the key above, but the lookup uses the whole key, so the longer
        /// name never picks up the shorter one's text.
        /// </summary>
        internal static string Replication_PreferAliasOverGuidBehavior_MappingAndHarmonizationFullOnly__HelpText {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_MappingAndHarmonizationFullOnly__HelpText", resourceCulture);
            }
        }

        internal static string Replication_PreferAliasOverGuidBehavior_MappingAndHarmonizationFullOnly__Label {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_MappingAndHarmonizationFullOnly__Label", resourceCulture);
            }
        }

        internal static string Replication_PreferAliasOverGuidBehavior_MappingOnly__HelpText {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_MappingOnly__HelpText", resourceCulture);
            }
        }

        internal static string Replication_PreferAliasOverGuidBehavior_MappingOnly__Label {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_MappingOnly__Label", resourceCulture);
            }
        }

        /// <summary>
        /// None is a plain segment name here like any other. The property returns the text stored
        /// under this key and gives None no special meaning in this class.
        /// </summary>
        internal static string Replication_PreferAliasOverGuidBehavior_None__HelpText {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_None__HelpText", resourceCulture);
            }
        }

        internal static string Replication_PreferAliasOverGuidBehavior_None__Label {
            get {
                return ResourceManager.GetString("Replication_PreferAliasOverGuidBehavior_None__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ReplicationJobs has a ChildLabel, a Label and a HelpText at its own level, plus the
        /// child segments JobId, MetadataMergeSettings and SimpleMetadataMergeEnabled.
        /// </summary>
        internal static string Replication_ReplicationJobs__ChildLabel {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs__ChildLabel", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs__Label", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_JobId__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_JobId__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_JobId__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_JobId__Label", resourceCulture);
            }
        }

        /// <summary>
        /// MetadataMergeSettings is both a child of ReplicationJobs and the parent of five further
        /// segments. Those keys carry four segments before the suffix, for example Replication,
        /// ReplicationJobs, MetadataMergeSettings and EmptyValuesOverride before __HelpText.
        /// </summary>
        internal static string Replication_ReplicationJobs_MetadataMergeSettings__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings__Label", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_EmptyValuesOverride__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_EmptyValuesOverride__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_EmptyValuesOverride__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_EmptyValuesOverride__Label", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_ObjectTypes__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_ObjectTypes__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_ObjectTypes__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_ObjectTypes__Label", resourceCulture);
            }
        }

        /// <summary>
        /// OverrideLastModified is a leading part of the OverrideLastModifiedBy key below. Each
        /// getter passes its own complete literal, so the two never share text.
        /// </summary>
        internal static string Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModified__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModified__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModified__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModified__Label", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModifiedBy__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModifiedBy__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModifiedBy__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_OverrideLastModifiedBy__Label", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_OverrideWithFiles__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_OverrideWithFiles__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_MetadataMergeSettings_OverrideWithFiles__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_MetadataMergeSettings_OverrideWithFiles__Label", resourceCulture);
            }
        }

        /// <summary>
        /// SimpleMetadataMergeEnabled sits beside MetadataMergeSettings at the same depth, not
        /// beneath it, so its keys have three segments before the suffix.
        /// </summary>
        internal static string Replication_ReplicationJobs_SimpleMetadataMergeEnabled__HelpText {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_SimpleMetadataMergeEnabled__HelpText", resourceCulture);
            }
        }

        internal static string Replication_ReplicationJobs_SimpleMetadataMergeEnabled__Label {
            get {
                return ResourceManager.GetString("Replication_ReplicationJobs_SimpleMetadataMergeEnabled__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Reporting begins a second top-level group. This pair has a single segment before the
        /// suffix, which makes these the shortest keys here.
        /// </summary>
        internal static string Reporting__HelpText {
            get {
                return ResourceManager.GetString("Reporting__HelpText", resourceCulture);
            }
        }

        internal static string Reporting__Label {
            get {
                return ResourceManager.GetString("Reporting__Label", resourceCulture);
            }
        }

        /// <summary>
        /// DataExport has two child groups, ByDataset and DefaultSettings. Several of their leaf
        /// segments share names, such as ExportTimestampsUtc.
        /// </summary>
        internal static string Reporting_DataExport__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ChildLabel for ByDataset, alongside its Label and HelpText. ByDataset then has twelve
        /// leaf segments, each with a HelpText and Label pair.
        /// </summary>
        internal static string Reporting_DataExport_ByDataset__ChildLabel {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset__ChildLabel", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ExportTimestampsAsString appears again under DefaultSettings with a different key, so
        /// each can hold its own text and editing one leaves the other unchanged.
        /// </summary>
        internal static string Reporting_DataExport_ByDataset_ExportTimestampsAsString__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ExportTimestampsAsString__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ExportTimestampsAsString__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ExportTimestampsAsString__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ExportTimestampsUtc__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ExportTimestampsUtc__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ExportTimestampsUtc__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ExportTimestampsUtc__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_MaxObjectsFlushTasks__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_MaxObjectsFlushTasks__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_MaxObjectsFlushTasks__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_MaxObjectsFlushTasks__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_MaxStringLength__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_MaxStringLength__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_MaxStringLength__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_MaxStringLength__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_MillisecondsToWaitForObjectsFlushTasks__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_MillisecondsToWaitForObjectsFlushTasks__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_MillisecondsToWaitForObjectsFlushTasks__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_MillisecondsToWaitForObjectsFlushTasks__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Name is a leaf segment like the others. The word Name is fixed inside the key
        /// Reporting_DataExport_ByDataset_Name__HelpText and is not a value supplied at call time.
        /// </summary>
        internal static string Reporting_DataExport_ByDataset_Name__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_Name__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_Name__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_Name__Label", resourceCulture);
            }
        }

        /// <summary>
        /// The digits in No64BitIntegers are ordinary key text, and the getter passes the literal
        /// exactly as written.
        /// </summary>
        internal static string Reporting_DataExport_ByDataset_No64BitIntegers__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_No64BitIntegers__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_No64BitIntegers__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_No64BitIntegers__Label", resourceCulture);
            }
        }

        /// <summary>
        /// ObjectsDataRetrievalBatchSize and ObjectsRetrievalBatchSize differ by one word and are
        /// looked up separately under distinct keys.
        /// </summary>
        internal static string Reporting_DataExport_ByDataset_ObjectsDataRetrievalBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ObjectsDataRetrievalBatchSize__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ObjectsDataRetrievalBatchSize__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ObjectsDataRetrievalBatchSize__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ObjectsRetrievalBatchSize__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ObjectsRetrievalBatchSize__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ObjectsRetrievalBatchSize__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ObjectsRetrievalBatchSize__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ObjectsThresholdForFlushing__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ObjectsThresholdForFlushing__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_ObjectsThresholdForFlushing__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_ObjectsThresholdForFlushing__Label", resourceCulture);
            }
        }

        /// <summary>
        /// RecordsPerIRowsetFastLoadInsertBatch is used as it stands in both the property name and
        /// the key.
        /// </summary>
        internal static string Reporting_DataExport_ByDataset_RecordsPerIRowsetFastLoadInsertBatch__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_RecordsPerIRowsetFastLoadInsertBatch__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_RecordsPerIRowsetFastLoadInsertBatch__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_RecordsPerIRowsetFastLoadInsertBatch__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_TryCreateConstraints__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_TryCreateConstraints__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_ByDataset_TryCreateConstraints__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_ByDataset_TryCreateConstraints__Label", resourceCulture);
            }
        }

        /// <summary>
        /// DefaultSettings is the second child of DataExport. Its leaves repeat segment names from
        /// ByDataset and differ from them only by this segment in the key.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_DefaultSettings__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Same leaf name as under ByDataset but a separate key:
        /// ...ByDataset_ExportTimestampsAsString__HelpText and
        /// ...DefaultSettings_ExportTimestampsAsString__HelpText are different strings and can
        /// resolve to different text.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_ExportTimestampsAsString__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ExportTimestampsAsString__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_DefaultSettings_ExportTimestampsAsString__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ExportTimestampsAsString__Label", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_DefaultSettings_ExportTimestampsUtc__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ExportTimestampsUtc__HelpText", resourceCulture);
            }
        }

        internal static string Reporting_DataExport_DefaultSettings_ExportTimestampsUtc__Label {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_ExportTimestampsUtc__Label", resourceCulture);
            }
        }

        /// <summary>
        /// Last accessor in this listing. Like every other, it reads one key with resourceCulture
        /// and returns the result directly. A new entry takes a property of this same shape, with a
        /// key literal equal to its name.
        /// </summary>
        internal static string Reporting_DataExport_DefaultSettings_MaxObjectsFlushTasks__HelpText {
            get {
                return ResourceManager.GetString("Reporting_DataExport_DefaultSettings_MaxObjectsFlushTasks__HelpText", resourceCulture);
            }
        }
    }
}
