/*
 * Holds the automatic semantic alias settings: an on/off switch, a switch for using prefixes, and
 * one prefix string per kind of vault element. Each is mapped under
 * $.MFAdmin.AutomaticSemanticAlias in ServerJson rather than under MFServer. Every property is
 * nullable and starts as null, so serialized output carries only what has been set, and each
 * DefaultValue is just what the editor offers. All members carry the same Security attribute with
 * ChangeBy set to Protected.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.AutomaticSemanticAlias
{
    [DataContract]
    public class AutomaticSemanticAliasNode
    {
        /// <summary>
        /// Being bool? rather than bool matters with EmitDefaultValue false. The member's default
        /// is null, so an explicit false is still written out and only an unset value is omitted.
        /// Compare DuplicatesNode, whose plain bool properties leave out false when serialized.
        /// </summary>
        [DataMember(Name = "enabled", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_Enabled", DefaultValue = true)]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.Enabled")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public bool? Enabled { get; set; } = null;

        /// <summary>
        /// UsePrefix is independent of the prefix strings below, and nothing in this class ties
        /// them together. Setting a prefix while UsePrefix is false still gives a valid object.
        /// </summary>
        [DataMember(Name = "usePrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_UsePrefix", DefaultValue = true)]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.UsePrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public bool? UsePrefix { get; set; } = null;

        /// <summary>
        /// The prefix defaults follow one pattern: a short code and a trailing dot, such as "UG."
        /// here and "WFS." for workflow states. An empty string is not null, so a prefix set to ""
        /// is still serialized, unlike one left unset.
        /// </summary>
        [DataMember(Name = "userGroupPrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_UserGroupPrefix", DefaultValue = "UG.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.UserGroupPrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string UserGroupPrefix { get; set; } = null;

        /// <summary>
        /// Each prefix member repeats the same four attributes. Adding a new element kind means a
        /// new property with its own ResourceIdPrefix, mapping path and default, following this
        /// pattern.
        /// </summary>
        [DataMember(Name = "objectTypePrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_ObjectTypePrefix", DefaultValue = "OT.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.ObjectTypePrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string ObjectTypePrefix { get; set; } = null;

        [DataMember(Name = "valueListPrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_ValueListPrefix", DefaultValue = "VL.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.ValueListPrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string ValueListPrefix { get; set; } = null;

        [DataMember(Name = "propertyPrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_PropertyPrefix", DefaultValue = "PD.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.PropertyPrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string PropertyPrefix { get; set; } = null;

        [DataMember(Name = "classPrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_ClassPrefix", DefaultValue = "CL.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.ClassPrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string ClassPrefix { get; set; } = null;

        [DataMember(Name = "workflowPrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_WorkflowPrefix", DefaultValue = "WF.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.WorkflowPrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string WorkflowPrefix { get; set; } = null;

        /// <summary>
        /// This default has four characters before the dot, as does the named ACL one below, so the
        /// prefixes do not share a fixed length.
        /// </summary>
        [DataMember(Name = "workflowStatePrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_WorkflowStatePrefix", DefaultValue = "WFS.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.WorkflowStatePrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string WorkflowStatePrefix { get; set; } = null;

        [DataMember(Name = "namedAccessControlListPrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_NamedAccessControlListPrefix", DefaultValue = "NACL.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.NamedAccessControlListPrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string NamedAccessControlListPrefix { get; set; } = null;

        [DataMember(Name = "externalFileSourcePrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_ExternalFileSourcePrefix", DefaultValue = "FS.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.ExternalFileSourcePrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string ExternalFileSourcePrefix { get; set; } = null;

        [DataMember(Name = "externalMailSourcePrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_ExternalMailSourcePrefix", DefaultValue = "MS.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.ExternalMailSourcePrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string ExternalMailSourcePrefix { get; set; } = null;

        /// <summary>
        /// DataSetPrefix is the last member, but every member here shares Order 99. DataContract
        /// serialization therefore orders them alphabetically by data member name, not by their
        /// position in this class.
        /// </summary>
        [DataMember(Name = "dataSetPrefix", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = ResourceSuffix.Label, HelpText = ResourceSuffix.HelpText, ResourceIdPrefix = "AutomaticSemanticAlias_DataSetPrefix", DefaultValue = "DS.")]
        [JsonMapping("ServerJson", "$.MFAdmin.AutomaticSemanticAlias.DataSetPrefix")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.Protected)]
        public string DataSetPrefix { get; set; } = null;
    }
}
