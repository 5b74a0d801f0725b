/*
 * Holds one nullable flag for the recently accessed view, mapped to a single RegistryJson path.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.BuiltInViews.RecentlyAccessedByMe
{


	[DataContract]
	public class RecentlyAccessedByMeNode
	{
		/// <summary>
		/// The editor offers true as its default, but the property stays null, and unwritten, until
		/// a value is assigned.
		/// </summary>
		[DataMember(Name = "addToBeginning", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_BuiltInViews_RecentlyAccessedByMe_AddToBeginning", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.RecentlyAccessedByMeView.AddToBeginning")]
		public bool? AddToBeginning { get; set; }
	}
}
