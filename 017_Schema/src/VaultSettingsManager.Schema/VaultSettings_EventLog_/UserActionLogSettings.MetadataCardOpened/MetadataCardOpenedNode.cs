using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog.UserActionLogSettings.MetadataCardOpened
{
	/// <summary>
	/// JSON Node definition for User Action Logging Settings for Event: Metadata Card was Opened
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Event Log
	/// </para>
	/// </summary>
	[DataContract]
	public class MetadataCardOpenedNode
	{
		/// <summary>
		/// JSON Node definition for Log events of metadata card usage
		/// <para> Contains following mapping:
		/// - jSonKey: Logging/UserActionLogSettings/MetadataCardOpened/LogPropertyDefIDs
		///</para>
		/// </summary>
		[DataMember(Name = "logPropertyDefIDs", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings) + "_" + nameof(MetadataCardOpened) + "_" + "LogPropertyDefIDs", DefaultValue = false)]
		[JsonMapping("ClientJson", "$.Logging.UserActionLogSettings.MetadataCardOpened.LogPropertyDefIDs")]
		public bool? MetadataCardOpenedLogPropertyDefIDs
		{ get; set; }
	}
}
