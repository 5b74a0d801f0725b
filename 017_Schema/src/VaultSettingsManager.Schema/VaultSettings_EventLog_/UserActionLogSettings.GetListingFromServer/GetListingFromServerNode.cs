using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.EventLog.UserActionLogSettings.GetListingFromServer
{
	/// <summary>
	/// JSON Node definition for User Action Logging Settings for Event: Get Listing From Server
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Event Log
	/// </para>
	/// </summary>
	[DataContract]
	public class GetListingFromServerNode
	{
		/// <summary>
		/// JSON Node definition for Log access to listing of objects in vault from server
		/// <para> Contains following mapping:
		/// - jSonKey: Logging/UserActionLogSettings/GetListingFromServer/LogListedObjects
		///</para>
		/// </summary>
		[DataMember(Name = "logListedObjects", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(EventLog)}_" + nameof(UserActionLogSettings) + "_" + nameof(GetListingFromServer) + "_" + "LogListedObjects", DefaultValue = false)]
		[JsonMapping("ClientJson", "$.Logging.UserActionLogSettings.GetListingFromServer.LogListedObjects")]
		public bool? GetListingFromServerLogListedObjets
		{ get; set; }
	}
}
