/*
 * Holds the two refresh-expansion settings, both mapped under MFShell.ExpandOnRefresh in
 * RegistryJson. The explicit Order values 1 and 2 put the flag before the depth in serialized
 * output.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.ExpandOnRefresh
{


	[DataContract]
	public class ExpandOnRefreshNode
	{

		[DataMember(Name = "restoreExpandedStatesOnRefresh", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_ExpandOnRefresh_RestoreExpandedStatesOnRefresh", DefaultValue = false)]
		[JsonMapping("RegistryJson", "$.MFShell.ExpandOnRefresh.RestoreExpandedStatesOnRefresh")]
		public bool? RestoreExpandedStatesOnRefresh { get; set; }

		/// <summary>
		/// Null is omitted, but any assigned number is written, including 0. For an int?
		/// EmitDefaultValue compares against null, so 0 and the editor default 6 both appear once
		/// assigned.
		/// </summary>
		[DataMember(Name = "maxDepthToExpandOnRefresh", EmitDefaultValue = false, Order = 2)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_ExpandOnRefresh_MaxDepthToExpandOnRefresh", DefaultValue = 6)]
		[JsonMapping("RegistryJson", "$.MFShell.ExpandOnRefresh.MaxDepthToExpandOnRefresh")]
		public int? MaxDepthToExpandOnRefresh { get; set; }

	}
}
