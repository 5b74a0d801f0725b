using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.AsyncTask.RefreshUserVisibleACLForUser
{
	/// <summary>
	/// JSON Node definition for User Visible ACL Calculations for User
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Vault Tasks
	/// </para>
	/// </summary>
	[DataContract]
	public class RefreshUserVisibleACLForUserNode
	{
		/// <summary>
		/// JSON Node definition for minimum concurrency count for processing of the task
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/AsyncTask/RefreshUserVisibleACLForUser/MinConcurrency
		///</para>
		/// </summary>
		[DataMember(Name = "minConcurrency", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(RefreshUserVisibleACLForUser) + "_" + nameof(MinConcurrency), DefaultValue = 1, Min = 1)]
		[JsonMapping("ServerJson", "$.MFServer.AsyncTask.RefreshUserVisibleACLForUser.MinConcurrency")]
		public int? MinConcurrency
		{ get; set; }

		/// <summary>
		/// JSON Node definition for maximum concurrency count for processing of the task
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/AsyncTask/RefreshUserVisibleACLForUser/MaxConcurrency
		///</para>
		/// </summary>
		[DataMember(Name = "maxConcurrency", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(RefreshUserVisibleACLForUser) + "_" + nameof(MaxConcurrency), DefaultValue = 4, Min = 1)]
		[JsonMapping("ServerJson", "$.MFServer.AsyncTask.RefreshUserVisibleACLForUser.MaxConcurrency")]
		public int? MaxConcurrency
		{ get; set; }
	}
}
