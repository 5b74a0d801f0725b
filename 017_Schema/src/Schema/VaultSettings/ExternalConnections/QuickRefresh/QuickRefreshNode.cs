/*
 * Describes one quick-refresh entry that pairs an external object type with its own SQL SELECT,
 * mapped onto MFServer.QuickRefreshSelects[*] in the ServerJson target. Unlike the other list
 * nodes, its help text is a literal string rather than a resource reference.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.QuickRefresh
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.AdminConfigurations;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [JsonConfEditor(
        NameMember = "objectType",
        HelpText = "Individual external object types for which to use a separately defined SELECT statement."
    )]
    public class QuickRefreshNode
    {
        /// <summary>
        /// Names each entry in the editor list; it is not marked required, so the editor does not
        /// force an object type to be chosen.
        /// </summary>
        [DataMember(Name = "objectType", EmitDefaultValue = false, Order = 1)]
        [MFObjType]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_QuickRefresh_ObjectType"
        )]
        [JsonMapping("ServerJson", "$.MFServer.QuickRefreshSelects[*].ObjectTypeID")]
        public MFIdentifier ObjectType { get; set; }

        /// <summary>
        /// Stored under SQL as entered; the editor applies no mask or check to it.
        /// </summary>
        [DataMember(Name = "sql", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_QuickRefresh_Sql"
        )]
        [JsonMapping("ServerJson", "$.MFServer.QuickRefreshSelects[*].SQL")]
        public string Sql { get; set; }

        /// <summary>
        /// A fresh GUID per instance, cleared on copy, so a copied entry does not carry the source
        /// entry's value.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            TypeEditor = "guid",
            Hidden = true,
            IsRequired = true,
            ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.QuickRefreshSelects[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), ("ServerJson"))]
        public String ArrayElementGuid { set; get; } = Guid.NewGuid()
                                        .ToString();
    }
}
