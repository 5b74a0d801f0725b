using MFiles.VAF.Configuration;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JsonMapping = MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.Verification.Repopulation
{
    /// <summary>
    /// A container for the Database - Verification - Repopulation node.
    /// </summary>
    [DataContract]
    public class RepopulationNode
    {
        /// <summary>
        /// Sets the value for repopulating the property def search structure.
        /// </summary>
        [DataMember(Name = "repopulatePropertyDefsSearchStructure", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructure",
            DefaultValue = false
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.VerifyVault.RepopulatePropertyDefsSearchStructure")]
        public bool? RepopulatePropertyDefsSearchStructure { get; set; }

        /// <summary>
        /// Sets the List of property definitions to be repopulated.
        /// </summary>
        [DataMember(Name = "repopulatePropertyDefsSearchStructurePds", EmitDefaultValue = false, Order = 99)]
        [MFPropertyDef(AllowEmpty = true)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructurePds"
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.VerifyVault.RepopulatePropertyDefsSearchStructurePDs")]
        public List<MFIdentifier> RepopulatePropertyDefsSearchStructurePds { get; private set; } = new List<MFIdentifier>();

        /// <summary>
        /// Sets the List of value list definitions to be repopulated.
        /// </summary>
        [DataMember(Name = "repopulatePropertyDefsSearchStructureVls", EmitDefaultValue = false, Order = 99)]
        [MFValueList(AllowEmpty = true)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Database_Verification_Repopulation_RepopulatePropertyDefsSearchStructureVls"
            )]
        [JsonMapping.JsonMapping("ServerJson", "$.MFServer.VerifyVault.RepopulatePropertyDefsSearchStructureVLs")]
        public List<MFIdentifier> RepopulatePropertyDefsSearchStructureVls { get; private set; } = new List<MFIdentifier>();
    }
}
