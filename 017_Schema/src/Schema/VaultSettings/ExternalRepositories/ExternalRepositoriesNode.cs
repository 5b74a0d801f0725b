/*
 * Declares the external repository options of the vault settings schema: three nullable values,
 * each shown in the configuration editor and tied by a JsonMapping attribute to a path under
 * $.MFServer in the ServerJson target. The editor attributes supply defaults and, for the
 * connection count, a lower bound.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalRepositories
{
    /// <summary>
    /// Nullable types let an unset option stay null, which EmitDefaultValue = false omits, while an
    /// explicit false or 0 is still written; the ShowWhen filter on the first option matches its
    /// own entry for a stored false, 0 or empty value, but not for null.
    /// </summary>
    [DataContract]
    public class ExternalRepositoriesNode
    {
        // !!!IMPORTANT!!!
        // JSON mapping - BEGIN
        [DataMember(Name = "createGroupsBasedOnExternalSubjects", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "ExternalRepositories_CreateGroupsBasedOnExternalSubjects",
         DefaultValue = true,
         ShowWhen =  ".parent._children{.key == 'createGroupsBasedOnExternalSubjects' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [JsonMapping("ServerJson", "$.MFServer.Options.CreateGroupsBasedOnExternalSubjects",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public bool? CreateGroupsBasedOnExternalSubjects { get; set; }

        /// <summary>
        /// Default 10000 with no Min or Max, so the editor sets no range on it.
        /// </summary>
        [DataMember(Name = "fixedMaxResultsCountForExternalFolders", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "ExternalRepositories_FixedMaxResultsCountForExternalFolders",
         DefaultValue = 10000)]
        [JsonMapping("ServerJson", "$.MFServer.FixedMaxResultsCountForExternalFolders",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        public int? FixedMaxResultsCountForExternalFolders { get; set; }

        /// <summary>
        /// Min = 0 keeps negative counts out in the editor; the Security attribute sets the change
        /// level to VaultAdministration.
        /// </summary>
        [DataMember(Name = "maxNumberOfConnections", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
         Label = "$$$__Label",
         HelpText = "$$$__HelpText",
         ResourceIdPrefix = "ExternalRepositories_MaxNumberOfConnections",
         Min = 0,
         DefaultValue = 5)]
        [Feature("us28553_RestrictIMLConnectionCount")]
        [JsonMapping("ServerJson", "$.MFServer.ExternalRepositories.MaxNumberOfConnections",
            JsonListMappingMode.SameMapperForEachArrayItem)]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdministration)]
        public int? MaxNumberOfConnections { get; set; }

        // JSON mapping - END
    }
}
