using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog
{
	/// <summary>
	/// JSON Node definition for Event Log
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Event Log
	/// </para>
	/// </summary>
	[DataContract]
	public class EventLogNode
	{
		/// <summary>
		/// JSON Node definition for Maximum Number of Event Log Entries
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/MaxNumberOfEventsInEventLog
		///</para>
		/// </summary>
		[DataMember(Name = "maxNumberOfEventsInEventLog", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(MaxNumberOfEventsInEventLog), DefaultValue = 10000)]
		[JsonMapping("ServerJson", "$.MFServer.MaxNumberOfEventsInEventLog")]
		public int? MaxNumberOfEventsInEventLog
		{ get; set; }

		/// <summary>
		/// JSON Node definition for User Action Logging
		/// <para> Contains following mapping:
		/// - jSonKey: Logging/UserActionLogEnabled
		///</para>
		/// </summary>
		[DataMember(Name = "userActionLogSettings", EmitDefaultValue = false, Order = 100)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings))]
		[License(ProductFeature.Title21CFRPart11)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public UserActionLogSettings.UserActionLogNode UserActionLogNode
		{ get; set; }

		/// <summary>
		/// JSON Node definition for User Action Logging licence missing
		/// </summary>
		[DataMember(Order = 101)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings) + "NoLicense", TypeEditor = "unknown")]
		[NoLicense(ProductFeature.Title21CFRPart11)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public UserActionLogSettings.UserActionLogNodeEmpty UserActionLogNodeEmpty
		{ get; set; }
	}
}
