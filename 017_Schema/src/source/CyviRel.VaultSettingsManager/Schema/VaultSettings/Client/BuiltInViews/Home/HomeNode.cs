/*
 * Holds one nullable flag for the home view, mapped to a single RegistryJson path under MFShell.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.BuiltInViews.Home
{


	[DataContract]
	public class HomeNode
	{
		/// <summary>
		/// Null means unset and is omitted from output; only an explicit true or false is written.
		/// </summary>
		[DataMember(Name = "showLatestSearchesContainerView", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_BuiltInViews_Home_ShowLatestSearchesContainerView", DefaultValue = 0)]
		[JsonMapping("RegistryJson", "$.MFShell.ShowLatestSearchesContainerView")]
		public bool? ShowLatestSearchesContainerView { get; set; }
	}
}
