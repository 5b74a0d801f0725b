/*
 * Root of the real object type hierarchy settings, pairing a node of advanced limits with the list
 * of hierarchy entries.
 */
using MFiles.VAF.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.RealObjectTypeHierarchies.Hierarchies;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.RealObjectTypeHierarchies.AdvancedSettings;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.RealObjectTypeHierarchies
{
	[DataContract]
	public class RealObjectTypeHierarchiesNode
	{
		/// <summary>
		/// Changes to the advanced limits need the system-administrator level, while the hierarchy
		/// list below uses the vault-owner level.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "advancedSettings")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "RealObjectTypeHierarchies_AdvancedSettings"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public AdvancedSettingsNode AdvancedSettings { get; set; }
		/// <summary>
		/// Initialized to an empty list, and the private setter stops outside callers from
		/// replacing it, so code creating this node can add entries without a null check.
		/// </summary>
		[DataMember(EmitDefaultValue = false, Order = 99, Name = "hierarchies")]
		[JsonConfEditor
		(
			Label = "$$$__Label",
			ChildName = "$$$__ChildLabel",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "RealObjectTypeHierarchies_Hierarchies"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.VaultOwner)]
		public
		List<HierarchiesNode> Hierarchies { get; private set; }
			= new List<HierarchiesNode>();
	}
}
