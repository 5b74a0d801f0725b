namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.MfadminSensitiveInfo
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;
    using System.Runtime.Serialization;

    /// <summary>
    /// Hides certain connection information in Trusted PowerShell sessions unless using the -AllFields switch when running 4 specific commands.
    /// </summary>
    [DataContract]
    public class MfadminSensitiveInfoNode
    {
        /// <summary>
        /// Hide
        /// </summary>
        [DataMember(Name = "hide", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Security_MfadminSensitiveInfo_Hide", 
            DefaultValue = false)]
        [JsonMapping("ServerJson", "$.MFAdmin.SensitiveInfo.Hide", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public bool Hide { get; set; }
    }
}
