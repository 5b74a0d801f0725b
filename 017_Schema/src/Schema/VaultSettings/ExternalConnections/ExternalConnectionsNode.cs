/*
 * Groups the external-connection settings into one node: three nested nodes (batch sizes, refresh
 * log, whitelisting), two lists (per-object-type options and quick-refresh selects) and a
 * forced-refresh mode. Only the forced-refresh mode carries its own mapping here, into
 * MFServer.ExtDBForcedRefreshType of the ServerJson target; the nested nodes map their own
 * members. Every member is marked so that only the SystemAdmin user level may change it, except
 * the forced-refresh mode, which has no Security attribute.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections
{
    using MFiles.VAF.Configuration;
    using MFiles.VAF.Configuration.AdminConfigurations;
    using MFiles.VAF.Configuration.JsonEditor;
    using MFiles.VAF.Configuration.JsonMapping;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.BatchSizes;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.ObjectTypes;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.QuickRefresh;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.RefreshLog;
    using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalConnections.Whitelisting;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [DataContract]
    public class ExternalConnectionsNode
    {
        /// <summary>
        /// Nested nodes stay null until set, and a null node is left out of the serialized data.
        /// </summary>
        [DataMember(Name = "batchSizes", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_BatchSizes"
        )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
        public BatchSizesNode BatchSizes { get; set; }

        /// <summary>
        /// ShowWhen accepts a truthy value and also '', false, 0 or anything with length 0, so the
        /// refresh-log editor is shown only when a refreshLog entry with a non-null value already
        /// exists in the parent.
        /// </summary>
        [DataMember(Name = "refreshLog", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_RefreshLog",
            ShowWhen = ".parent._children{.key == 'refreshLog' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
        )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
        public RefreshLogNode RefreshLog { get; set; }

        [DataMember(Name = "whitelisting", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_Whitelisting"
        )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
        public WhitelistingNode Whitelisting { get; set; }

        /// <summary>
        /// The lists start empty and have private setters, so callers add or remove entries rather
        /// than replacing the list.
        /// </summary>
        [DataMember(Name = "objectTypes", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ObjectTypes"
        )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
        public List<ObjectTypesNode> ObjectTypes { get; private set; } = new List<ObjectTypesNode>();

        [DataMember(Name = "quickRefresh", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            ChildName = "$$$__ChildLabel",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_QuickRefresh"
        )]
        [Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
        public List<QuickRefreshNode> QuickRefresh { get; private set; } = new List<QuickRefreshNode>();

        /// <summary>
        /// The editor default is given as a string rather than an enum member; the serializer still
        /// omits the enum's zero value because EmitDefaultValue is false.
        /// </summary>
        [DataMember(Name = "extDbForcedRefreshType", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(
            Label = "$$$__Label",
            HelpText = "$$$__HelpText",
            ResourceIdPrefix = "ExternalConnections_ExtDbForcedRefreshType",
            DefaultValue = "Do not force"
        )]
        [JsonMapping("ServerJson", "$.MFServer.ExtDBForcedRefreshType")]
        public ForcedRefreshMode ExtDbForcedRefreshType
        { get; set; }
    }
}
