using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog.UserActionLogSettings
{
	/// <summary>
	/// JSON Node definition for User Action Logging
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Event Log
	/// </para>
	/// </summary>
	[DataContract]
	public class UserActionLogNode
	{
		/// <summary>
		/// JSON Node definition for User Action Logging
		/// <para> Contains following mapping:
		/// - jSonKey: Logging/UserActionLogEnabled
		///</para>
		/// </summary>
		[DataMember(Name = "userActionLogEnabled", EmitDefaultValue = false, Order = 100)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogEnabled), DefaultValue = false)]
		[JsonMapping("ClientJson", "$.Logging.UserActionLogEnabled")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public bool? UserActionLogEnabled
		{ get; set; }

		/// <summary>
		/// JSON Node definition for User Action Logging Settings for Events
		/// <para> Contains following mapping:
		/// </para>
		/// </summary>
		[DataMember(Name = "userActionLogEventSettings", EmitDefaultValue = false, Order = 101)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + "UserActionLogEventSettings", ShowWhen = ".parent._children{ .key === 'userActionLogEnabled' && .value === true }")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public EventSettings.EventSettingsNode EventSettingsNode
		{ get; set; }
	}
}
