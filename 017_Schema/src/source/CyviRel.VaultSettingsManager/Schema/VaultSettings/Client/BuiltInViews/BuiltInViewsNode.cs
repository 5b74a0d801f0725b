/*
 * Groups the Home and RecentlyAccessedByMe setting nodes under one configuration level. It maps
 * nothing itself; the RegistryJson paths are on the child nodes' properties.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.BuiltInViews.Home;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.BuiltInViews.RecentlyAccessedByMe;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.BuiltInViews
{


	[DataContract]
	public class BuiltInViewsNode
	{
		/// <summary>
		/// A null child is left out of the serialized output because EmitDefaultValue is false, so
		/// an untouched section writes no key.
		/// </summary>
		[DataMember(Name = "home", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_BuiltInViews_Home")]
		public HomeNode Home { get; set; }

		[DataMember(Name = "recentlyAccessedByMe", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_BuiltInViews_RecentlyAccessedByMe")]
		public RecentlyAccessedByMeNode RecentlyAccessedByMe { get; set; }
	}
}
