/*
 * Describes client workflow settings as a serializable configuration node. Each property carries
 * three attributes: a DataMember for its serialized name and order, a JsonConfEditor for its
 * editor label, help text and resource prefix, and a JsonMapping to a key under $.MFShell in the
 * registry JSON node. The two property lists start empty and have private setters, so callers fill
 * the existing list instead of replacing it. Their MFPropertyDef attribute sets AllowEmpty to true
 * for the property identifiers they hold.
 */
using System;
using System.Collections.Generic;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using System.Runtime.Serialization;
using MFilesAPI;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Workflows
{
    /// <summary>
    /// As a DataContract, only members marked DataMember are serialized, ordered by their Order
    /// value. The two lists at Order 1 and 2 are therefore written before the task pane flag at
    /// Order 99.
    /// </summary>
    [DataContract]
    public class WorkflowsNode
    {
        /// <summary>
        /// A null value means the setting is not set, and EmitDefaultValue = false leaves its key
        /// out of the serialized output. The mapped key TaskPane_ShowNonSelectableTransitions
        /// differs from the property name, so a rename here must leave the jsonPath unchanged.
        /// </summary>
        [DataMember(Name = "showNonSelectableTransitionsInTaskPane", EmitDefaultValue = false, Order = 99)]
        [JsonConfEditor(Label = Strings.Client.Workflows.ShowNonSelectableTransitionsInTaskPane.Label,
                        HelpText = Strings.Client.Workflows.ShowNonSelectableTransitionsInTaskPane.HelpText,
                        ResourceIdPrefix = "Client_Workflows_ShowNonSelectableTransitionsInTaskPane",
                        DefaultValue = false)]
        [JsonMapping(jsonPath: "$.MFShell.TaskPane_ShowNonSelectableTransitions",
                     node: MFilesVaultConfigurationFileNode.RegistryJson)]
        public Nullable<bool> ShowNonSelectableTransitionsInTaskPane { get; set; }

        /// <summary>
        /// Controls the display of properties in the Change State dialog.
        /// 
        /// Property settings defined in vault
        /// will take preference over Configuration workstation settings - this setting will be ignored then.
        /// </summary>
        [DataMember(Name = "showChangeStatePropertiesRequired", EmitDefaultValue = false, Order = 1)]
        [MFPropertyDef(AllowEmpty = true)]
        [JsonConfEditor(Label = Strings.Client.Workflows.ShowChangeStatePropertiesRequired.Label,
                        ChildName = Strings.Client.Workflows.ShowChangeStatePropertiesRequired.ChildLabel,
                        HelpText = Strings.Client.Workflows.ShowChangeStatePropertiesRequired.HelpText,
                        ResourceIdPrefix = "Client_Workflows_ShowChangeStatePropertiesRequired")]
        [JsonMapping(jsonPath: "$.MFShell.ShowChangeStatePropertiesRequired",
                     node: MFilesVaultConfigurationFileNode.RegistryJson)]
        public List<MFIdentifier> ShowChangeStatePropertiesRequired { get; private set; } = new List<MFIdentifier>();
        
        /// <summary>
        /// Controls the display of properties in the Change State dialog.
        /// 
        /// Property settings defined in vault
        /// will take preference over Configuration workstation settings - this setting will be ignored then.
        /// </summary>
        [DataMember(Name = "showChangeStatePropertiesOptional", EmitDefaultValue = false, Order = 2)]
        [MFPropertyDef(AllowEmpty = true)]
        [JsonConfEditor(Label = Strings.Client.Workflows.ShowChangeStatePropertiesOptional.Label,
                        ChildName = Strings.Client.Workflows.ShowChangeStatePropertiesOptional.ChildLabel,
                        HelpText = Strings.Client.Workflows.ShowChangeStatePropertiesOptional.HelpText,
                        ResourceIdPrefix = "Client_Workflows_ShowChangeStatePropertiesOptional")]
        [JsonMapping(jsonPath: "$.MFShell.ShowChangeStatePropertiesOptional",
                     node: MFilesVaultConfigurationFileNode.RegistryJson)]
        public List<MFIdentifier> ShowChangeStatePropertiesOptional { get; private set; } = new List<MFIdentifier>();
    }
}
