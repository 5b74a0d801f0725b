/*
 * Describes one entry of the external object-type list, mapped element by element onto
 * MFServer.Options.ExternalOTs[*] in the ServerJson target. The editor names each entry by its
 * objType member, and the hidden ArrayElementGuid gives every element its own identifier, passed
 * through ArrayElementGuidMapper for the ServerJson target. The nested refresh-time filtering node
 * has no mapping of its own on this member.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.ObjectTypes
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.AdminConfigurations;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.ObjectTypes.RefreshTimeFiltering;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [JsonConfEditor(
        NameMember = "objType"
    )]
    public class ObjectTypesNode
    {
        /// <summary>
        /// Required in the editor, and Order 1 puts it first when serialized; it becomes the
        /// ObjTypeID of the matching ExternalOTs element.
        /// </summary>
        [DataMember(Name = "objType", EmitDefaultValue = false, Order = 1)]
        [MFObjType]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes_ObjType",
            IsRequired = true
        )]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalOTs[*].ObjTypeID")]
        public MFIdentifier ObjType { get; set; }

        /// <summary>
        /// Null means not set and is omitted; the editor suggests 10.
        /// </summary>
        [DataMember(Name = "NumOfFailedObjectsAllowed", EmitDefaultValue = false, Order = 99)]
        [MFObjType]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes_NumOfFailedObjectsAllowed",
            DefaultValue = 10
        )]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalOTs[*].NumOfFailedObjectsAllowed")]
        public int? NumOfFailedObjectsAllowed { get; set; }

        [DataMember(Name = "refreshTimeFiltering", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes_RefreshTimeFiltering"
        )]
        public RefreshTimeFilteringNode RefreshTimeFiltering { get; set; }

        /// <summary>
        /// Same ShowWhen rule as on the refresh log: the editor appears only when this key already
        /// holds a non-null value, false included.
        /// </summary>
        [DataMember(Name = "extDbReadLocalPropertyValuesWithSeparateQuery", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes_ExtDbReadLocalPropertyValuesWithSeparateQuery",
            ShowWhen = ".parent._children{.key == 'extDbReadLocalPropertyValuesWithSeparateQuery' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
        )]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalOTs[*].ExtDBReadLocalPropertyValuesWithSeparateQuery")]
        public bool? ExtDbReadLocalPropertyValuesWithSeparateQuery { get; set; }

        /// <summary>
        /// Each new instance gets a fresh GUID string in the 36-character hyphenated form.
        /// ClearOnCopy makes the editor clear it when an entry is copied, and IsRequired marks it
        /// as mandatory although Hidden keeps it out of view.
        /// </summary>
        [DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            TypeEditor = "guid",
            Hidden = true,
            IsRequired = true,
            ClearOnCopy = true)]
        [JsonMapping("ServerJson", "$.MFServer.Options.ExternalOTs[*].ArrayElementGuid")]
        [JsonValueMapper(typeof(ArrayElementGuidMapper), ("ServerJson"))]
        public String ArrayElementGuid { set; get; } = Guid.NewGuid()
                                        .ToString();

    }
}
