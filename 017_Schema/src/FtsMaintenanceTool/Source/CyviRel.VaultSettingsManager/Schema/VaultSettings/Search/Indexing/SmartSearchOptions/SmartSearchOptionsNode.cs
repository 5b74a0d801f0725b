namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing.SmartSearchOptions
{
    using System.Runtime.Serialization;

    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.JsonMapping;

    /// <summary>
    ///     The smart search options.
    /// </summary>
    [DataContract]
    public class SmartSearchOptionsNode
    {
        /// <summary>
        ///     The application id.
        /// </summary>
        [DataMember(Name = "applicationId", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_ApplicationId", IsRequired = true)]
        [JsonMapping("IndexJson", "$.Indices[*].ApplicationID")]
        public string ApplicationId { get; set; }

        /// <summary>
        ///     The admin key.
        /// </summary>
        [DataMember(Name = "adminKey", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Indexing_AdminKey", IsRequired = true)]
        [JsonMapping("IndexJson", "$.Indices[*].AdminKey")]
        public string AdminKey { get; set; }

        /// <summary>
        ///     The service domain.
        /// </summary>
        [DataMember(Name = "serviceDomain", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = "$$$__Label",
                        HelpText = "$$$__HelpText",
                        ResourceIdPrefix = "Indexing_ServiceDomain",
                        ShowWhen = ".parent" +
                                   "._children{.key == 'serviceDomain' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 )}")]
        [JsonMapping("IndexJson", "$.Indices[*].ServiceDomain")]
        public string ServiceDomain { get; set; }
    }
}
