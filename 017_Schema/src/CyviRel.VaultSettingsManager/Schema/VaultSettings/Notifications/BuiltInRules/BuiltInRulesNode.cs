/*
 * Holds four on/off switches for the built-in notification rules. Each maps to its own field under
 * MFServer.NotificationGenerator in the server JSON, and the editor shows each as true when unset.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.BuiltInRules
{
	/// <summary>
	/// Every member is a nullable bool, so null means "not configured" and, with EmitDefaultValue
	/// false, is not serialized.
	/// </summary>
	[DataContract]
	public class BuiltInRulesNode
	{
		/// <summary>
		/// The approved-by rule switch. Setting it to false writes an explicit false, while null
		/// leaves the field out.
		/// </summary>
		[DataMember(Name = "builtInApprovedByRuleEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_BuiltInRules_BuiltInApprovedByRuleEnabled",
			DefaultValue = true
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationGenerator.BuiltInApprovedByRuleEnabled"
		)]
		public bool? BuiltInApprovedByRuleEnabled { get; set; }

		/// <summary>
		/// The assigned-to rule switch. It follows the same null, true and false handling as the
		/// approved-by switch.
		/// </summary>
		[DataMember(Name = "builtInAssignedToRuleEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_BuiltInRules_BuiltInAssignedToRuleEnabled",
			DefaultValue = true
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationGenerator.BuiltInAssignedToRuleEnabled"
		)]
		public bool? BuiltInAssignedToRuleEnabled { get; set; }

		/// <summary>
		/// The completed-by rule switch, mapped to BuiltInCompletedByRuleEnabled in the server
		/// JSON.
		/// </summary>
		[DataMember(Name = "builtInCompletedByRuleEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_BuiltInRules_BuiltInCompletedByRuleEnabled",
			DefaultValue = true
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationGenerator.BuiltInCompletedByRuleEnabled"
		)]
		public bool? BuiltInCompletedByRuleEnabled { get; set; }

		/// <summary>
		/// The rejected-by rule switch, mapped to BuiltInRejectedByRuleEnabled in the server JSON.
		/// </summary>
		[DataMember(Name = "builtInRejectedByRuleEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_BuiltInRules_BuiltInRejectedByRuleEnabled",
			DefaultValue = true
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationGenerator.BuiltInRejectedByRuleEnabled"
		)]
		public bool? BuiltInRejectedByRuleEnabled { get; set; }
	}
}
