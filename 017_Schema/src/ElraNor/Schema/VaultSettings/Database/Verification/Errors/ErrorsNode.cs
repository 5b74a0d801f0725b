using MFiles.VAF.Configuration;
using System.Runtime.Serialization;
using JsonMapping = MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.Verification.Errors
{
    /// <summary>
    /// A container for the Database - Verification - Errors node.
    /// </summary>
    [DataContract]
    public class ErrorsNode
    {
        /// <summary>
        /// Sets the limit of errors to show for physical data file versions, if any.
        /// </summary>
        [DataMember(Name = "maxNumberOfPhysicalDataFileVersionsForError", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Errors_MaxNumberOfPhysicalDataFileVersionsForError",
            DefaultValue = 1000
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.VerifyVault.MaxNumberOfPhysicalDataFileVersionsForError")]
        public int? MaxNumberOfPhysicalDataFileVersionsForError { get; set; }

        /// <summary>
        /// Sets the limit of errors to show for object versions, if any.
        /// </summary>
        [DataMember(Name = "maxNumberOfObjectVersionsForError", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Errors_MaxNumberOfObjectVersionsForError",
            DefaultValue = 100
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.VerifyVault.MaxNumberOfObjectVersionsForError")]
        public int? MaxNumberOfObjectVersionsForError { get; set; }

        /// <summary>
        /// Sets the limit of errors to show for objects, if any.
        /// </summary>
        [DataMember(Name = "maxNumberOfObjectsForError", EmitDefaultValue = false, Order = 99)]
        [JsonConfIntegerEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Errors_MaxNumberOfObjectsForError",
            DefaultValue = 50
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.VerifyVault.MaxNumberOfObjectsForError")]
        public int? MaxNumberOfObjectsForError { get; set; }
    }
}
