using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog.UserActionLogSettings.EventSettings
{
	/// <summary>
	/// JSON Node definition for User Action Logging Settings for Events
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Event Log
	/// </para>
	/// </summary>
	[DataContract]
	public class EventSettingsNode
	{
		/// <summary>
		/// JSON Node definition for User Action Logging Settings for Event: Metadata Card was Opened
		/// <para> Contains following mapping:
		/// </para>
		/// </summary>
		[DataMember(Name = "metadataCardOpenedSettings", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings) + "_" + nameof(MetadataCardOpened))]
		public MetadataCardOpened.MetadataCardOpenedNode MetadataCardOpenedSettings
		{ get; set; }

		/// <summary>
		/// JSON Node definition for User Action Logging Settings for Event: Get Listing
		/// <para> Contains folowing sections:
		/// - Page: Vault/Setting/Event Log
		/// </para>
		/// </summary>
		[DataMember(Name = "getListingSettings", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings) + "_" + nameof(GetListing))]
		public GetListing.GetListingNode GetListingSettings
		{ get; set; }

		/// <summary>
		/// JSON Node definition for User Action Logging Settings for Event: Get Listing From Server
		/// <para> Contains folowing sections:
		/// - Page: Vault/Setting/Event Log
		/// </para>
		/// </summary>
		[DataMember(Name = "getListingFromServerSettings", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings) + "_" + nameof(GetListingFromServer))]
		public GetListingFromServer.GetListingFromServerNode GetListingFromServerSettings
		{ get; set; }
	}
}
