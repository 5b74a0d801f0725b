using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog.UserActionLogSettings.GetListing
{
	/// <summary>
	/// JSON Node definition for User Action Logging Settings for Event: Get Listing
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Event Log
	/// </para>
	/// </summary>
	[DataContract]
	public class GetListingNode
	{
		/// <summary>
		/// JSON Node definition for Log access to listing of objects in vault
		/// <para> Contains following mapping:
		/// - jSonKey: Logging/UserActionLogSettings/GetListing/LogListedObjects
		///</para>
		/// </summary>
		[DataMember(Name = "logListedObjects", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings) + "_" + nameof(GetListing) + "_" + "LogListedObjects", DefaultValue = false)]
		[JsonMapping("ClientJson", "$.Logging.UserActionLogSettings.GetListing.LogListedObjects")]
		public bool? GetListingLogListedObjects
		{ get; set; }
	}
}
