using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.AsyncTask.RefreshUserVisibleACLForACL
{
	/// <summary>
	/// JSON Node definition for User Visible ACL Calculations for ACL
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Vault Tasks
	/// </para>
	/// </summary>
	[DataContract]
	public class RefreshUserVisibleACLForACLNode
	{
		/// <summary>
		/// JSON Node definition for minimum concurrency count for processing of the task
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/AsyncTask/RefreshUserVisibleACLForACL/MinConcurrency
		///</para>
		/// </summary>
		[DataMember(Name = "minConcurrency", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(RefreshUserVisibleACLForACL) + "_" + nameof(MinConcurrency), DefaultValue = 1, Min = 1)]
		[JsonMapping("ServerJson", "$.MFServer.AsyncTask.RefreshUserVisibleACLForACL.MinConcurrency")]
		public int? MinConcurrency
		{ get; set; }

		/// <summary>
		/// JSON Node definition for maximum concurrency count for processing of the task
		/// <para> Contains following mapping:
		/// - jSonKey: MFServer/AsyncTask/RefreshUserVisibleACLForACL/MaxConcurrency
		///</para>
		/// </summary>
		[DataMember(Name = "maxConcurrency", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(RefreshUserVisibleACLForACL) + "_" + nameof(MaxConcurrency), DefaultValue = 4, Min = 1)]
		[JsonMapping("ServerJson", "$.MFServer.AsyncTask.RefreshUserVisibleACLForACL.MaxConcurrency")]
		public int? MaxConcurrency
		{ get; set; }
	}
}
