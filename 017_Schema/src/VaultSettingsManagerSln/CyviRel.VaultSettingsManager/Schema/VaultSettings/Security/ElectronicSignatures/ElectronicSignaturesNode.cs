namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.ElectronicSignatures
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using System.Runtime.Serialization;

    /// <summary>
    /// A set of settings for electronic signatures.
    /// </summary>
    [DataContract]
    public class ElectronicSignaturesNode
    {
        /// <summary>
        /// Length of the electronic signature session in seconds
        /// </summary>
        [DataMember(Name = "maxElectronicSignatureSessionLengthInSeconds", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfIntegerEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Security_ElectronicSignatures_MaxElectronicSignatureSessionLengthInSeconds", 
            DefaultValue = 120)]
        [JsonMapping("ServerJson", "$.MFServer.Options.MaxElectronicSignatureSessionLengthInSeconds", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public int? MaxElectronicSignatureSessionLengthInSeconds { get; set; }
    }
}
