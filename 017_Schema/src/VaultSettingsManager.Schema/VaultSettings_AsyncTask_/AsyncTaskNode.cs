using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.AsyncTask
{
	/// <summary>
	/// JSON Node definition for Vault Tasks
	/// <para> Contains folowing sections:
	/// - Page: Vault/Setting/Vault Tasks
	/// </para>
	/// </summary>
	[DataContract]
	public class AsyncTaskNode
	{
		/// <summary>
		/// JSON Node definition for ACL Pseudo User Propagation
		/// </summary>
		[DataMember(Name = "aclPseudoUserPropagation", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(ACLPseudoUserPropagation))]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public ACLPseudoUserPropagation.ACLPseudoUserPropagationNode ACLPseudoUserPropagation
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Automatic ACL Propagation
		/// </summary>
		[DataMember(Name = "automaticACLPropagation", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(AutomaticACLPropagation))]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public AutomaticACLPropagation.AutomaticACLPropagationNode AutomaticACLPropagation
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Named ACL Propagation
		/// </summary>
		[DataMember(Name = "namedACLPropagation", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(NamedACLPropagation))]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public NamedACLPropagation.NamedACLPropagationNode NamedACLPropagation
		{ get; set; }

		/// <summary>
		/// JSON Node definition for User Visible ACL Calculations for ACL
		/// </summary>
		[DataMember(Name = "refreshUserVisibleACLForACL", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(RefreshUserVisibleACLForACL))]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public RefreshUserVisibleACLForACL.RefreshUserVisibleACLForACLNode RefreshUserVisibleACLForACL
		{ get; set; }

		/// <summary>
		/// JSON Node definition for User Visible ACL Calculations for User
		/// </summary>
		[DataMember(Name = "refreshUserVisibleACLForUser", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(RefreshUserVisibleACLForUser))]
		[Security(ChangeBy = SecurityAttribute.UserLevel.GlobalAdministrator)]
		public RefreshUserVisibleACLForUser.RefreshUserVisibleACLForUserNode RefreshUserVisibleACLForUser
		{ get; set; }

		/// <summary>
		/// JSON Node definition for Removal of old tasks
		/// </summary>
		[DataMember(Name = "taskAgeForCleanupInMinutes", EmitDefaultValue = false, Order = 99)]
		[JsonConfIntegerEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = $"{nameof(AsyncTask)}_" + nameof(TaskAgeForCleanupInMinutes), DefaultValue = 20160)]
		[JsonMapping("ServerJson", "$.MFServer.AsyncTask.TaskAgeForCleanupInMinutes")]
		public int? TaskAgeForCleanupInMinutes
		{ get; set; }
	}
}
