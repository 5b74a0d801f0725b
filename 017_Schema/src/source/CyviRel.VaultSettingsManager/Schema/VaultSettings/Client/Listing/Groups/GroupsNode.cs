/*
 * Holds the general listing group subset size plus a list of per-object-type entries, each of
 * which carries its own RegistryJson mappings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.Groups.ByObjectType;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.Groups
{
	[DataContract]
	public class GroupsNode
	{
		[DataMember(Name = "shellListingGroupSubsetSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_Groups_ShellListingGroupSubsetSize", DefaultValue = 0)]
		[JsonMapping("RegistryJson", "$.MFShell.ShellListingGroupSubsetSize")]
		public int? ShellListingGroupSubsetSize { get; set; }

		/// <summary>
		/// IgnoreDataMember keeps this list out of data-contract serialization, so it is not
		/// written as a key of this node. It still appears in the editor, and its elements map
		/// themselves.
		/// </summary>
		[IgnoreDataMember]
		[JsonConfEditor(Label = "$$$__Label", ChildName = "$$$__ChildLabel", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_Groups_ByObjectType")]
		public List<ByObjectTypeNode> ByObjectType { get; private set; } = new List<ByObjectTypeNode>();
	}
}
