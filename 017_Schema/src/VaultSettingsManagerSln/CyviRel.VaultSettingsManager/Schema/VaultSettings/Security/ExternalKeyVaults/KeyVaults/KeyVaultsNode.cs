namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Security.ExternalKeyVaults.KeyVaults
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.DynamicList;
    using MFiles.VAF.Configuration.JsonMapping;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The settings of an Azure Key Vault instance that stores encryption keys for encrypting M-Files file data at rest.
    /// </summary>
    [DataContract]
    [MFiles.VAF.Configuration.JsonConfEditor(NameMember = "vaultId", HelpText = "The settings of an Azure Key Vault instance that stores encryption keys for encrypting M-Files file data at rest.")]
    public class KeyVaultsNode
    {
        /// <summary>
        /// Unique identifier of connection
        /// </summary>
        [DataMember(Name = "vaultId", EmitDefaultValue = false, Order = 1)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Security_ExternalKeyVaults_KeyVaults_VaultId",
            IsRequired = true)]
        [MFiles.VAF.Configuration.DynamicList.DynamicListMember(ListName = "KeyVaults")]
        [JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.KeyVaults[*].VaultID", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public string VaultId { get; set; }

        /// <summary>
        /// Type of external key vault
        /// </summary>
        [DataMember(Name = "type", EmitDefaultValue = false, Order = 2)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            TypeEditor = "options", 
            HelpText = "$$$__HelpText", 
            ResourceIdPrefix = "Security_ExternalKeyVaults_KeyVaults_Type", 
            IsRequired = true,
            Options = "{ \"selectOptions\": [\"Azure\"] }")]
        [JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.KeyVaults[*].Type", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public string Type { get; set; }

        /// <summary>
        /// M-Files object type that contains encryption keys
        /// </summary>
        [DataMember(Name = "objectType", EmitDefaultValue = false, Order = 3)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            TypeEditor = "options", 
            HelpText = "$$$__HelpText", 
            ResourceIdPrefix = "Security_ExternalKeyVaults_KeyVaults_ObjectType", 
            IsRequired = true,
            Options = "{ \"selectOptions\": [\"Secret\"] }")]
        [JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.KeyVaults[*].ObjectType", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        public string ObjectType { get; set; }

        /// <summary>
        /// Azure Key Vault URI starting with https://
        /// </summary>
        [DataMember(Name = "name", EmitDefaultValue = false, Order = 4)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Security_ExternalKeyVaults_KeyVaults_Name",
            IsRequired = true)]
        [JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.KeyVaults[*].Name", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        [SecurityAttribute(ChangeBy = SecurityAttribute.UserLevel.SystemAdministrator, IsPassword = true)]
        public string Name { get; set; }

        /// <summary>
        /// ID of Azure Key Vault's client
        /// </summary>
        [DataMember(Name = "clientId", EmitDefaultValue = false, Order = 5)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Security_ExternalKeyVaults_KeyVaults_ClientId",
            IsRequired = true)]
        [JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.KeyVaults[*].ClientID", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        [SecurityAttribute(ChangeBy = SecurityAttribute.UserLevel.SystemAdministrator, IsPassword = true)]
        public string ClientId { get; set; }

        /// <summary>
        /// Secret of Azure Key Vault's client
        /// </summary>
        [DataMember(Name = "clientSecret", EmitDefaultValue = false, Order = 6)]
        [MFiles.VAF.Configuration.JsonConfEditor(
            Label = "$$$__Label", 
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "Security_ExternalKeyVaults_KeyVaults_ClientSecret",
            IsRequired = true)]
        [JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.KeyVaults[*].ClientSecret", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        [SecurityAttribute(ChangeBy = SecurityAttribute.UserLevel.SystemAdministrator, IsPassword = true)]
        public string ClientSecret { get; set; }

        /// <summary>
        /// GUID uniquely identifying a set of values within the list.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [MFiles.VAF.Configuration.JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.ExternalKeyVaults.KeyVaults[*].ArrayElementGuid", MFiles.VAF.Configuration.JsonMapping.JsonListMappingMode.MapToSingleArrayOnExport)]
        [JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.ArrayElementGuidMapper), "ServerJson")]
        public string ArrayElementGuid { get; set; } = Guid.NewGuid().ToString();
    }
}
