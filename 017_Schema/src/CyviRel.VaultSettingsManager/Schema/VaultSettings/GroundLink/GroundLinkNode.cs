/*
 * Holds the GroundLink cloud agent flag and maps it to MFServer.GroundLink.CloudAgent in the
 * server JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.GroundLink
{
	[DataContract]
	public class GroundLinkNode
	{
		/// <summary>
		/// Unlike the nullable flags elsewhere, this is a plain bool. An unset value reads as
		/// false, and EmitDefaultValue false leaves false out of the serialized data.
		/// </summary>
		[DataMember(Name = "cloudAgent", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "GroundLink_CloudAgent",
			DefaultValue = true
		)]
		[JsonMapping(
		Conf.ServerJson,
		"$.MFServer.GroundLink.CloudAgent"
		)]
		public bool CloudAgent { get; set; }
	}
}
