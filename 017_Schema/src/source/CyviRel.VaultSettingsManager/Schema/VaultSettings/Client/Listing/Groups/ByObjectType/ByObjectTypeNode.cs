/*
 * Describes one per-object-type entry for the listing group subset size, plus a hidden GUID that
 * tags the entry. Both map to MFShell keys whose names end in an <objectType> placeholder.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Listing.Groups.ByObjectType
{


	[DataContract]
	public class ByObjectTypeNode
	{
		[DataMember(Name = "shellListingGroupSubsetSize", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Listing_Groups_ByObjectType_ShellListingGroupSubsetSize", IsRequired = true)]
		[JsonMapping("RegistryJson", "$.MFShell.ShellListingGroupSubsetSize_<objectType>")]
		public int? ShellListingGroupSubsetSize { get; set; }

		/// <summary>
		/// The initializer gives each new instance its own GUID string from Guid.NewGuid, in the
		/// 36-character hyphenated form. The editor hides it, requires it and clears it on copy.
		/// </summary>
		[DataMember(Name = "arrayElementGuid", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(TypeEditor = "guid", Hidden = true, IsRequired = true, ClearOnCopy = true)]
		[JsonMapping("RegistryJson", "$.MFShell.ArrayElementGuid_<objectType>")]
		[JsonValueMapper(typeof(ArrayElementGuidMapper), "RegistryJson")]
		public string ArrayElementGuid { get; set; } = System.Guid.NewGuid().ToString();
	}
}
