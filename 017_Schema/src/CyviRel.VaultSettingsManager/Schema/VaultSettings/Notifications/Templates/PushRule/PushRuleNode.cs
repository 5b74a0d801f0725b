/*
 * Defines one push notification template rule. It pairs a rule number, chosen from RuleName's
 * options, with an ordered array of push sections, and the rule number maps to
 * PushRules[*].RuleNumber in the server JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.PushRule.PushSection;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.PushRule
{
	/// <summary>
	/// Each rule is labelled in the editor by its rule number.
	/// </summary>
	[DataContract]
	[JsonConfEditor(NameMember = "ruleNumber")]
	public class PushRuleNode
	{
		/// <summary>
		/// The value -1 selects Default; any other value is a vault notification rule ID.
		/// </summary>
		[DataMember(Name = "ruleNumber", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			TypeEditor = "options",
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_PushRule_Number"
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationTemplates.PushRules[*].RuleNumber"
		)]
		[ValueOptions(typeof(RuleName))]
		public int Rule { get; set; }

		/// <summary>
		/// Null unless set. Each PushSectionNode maps itself into PushRules[*].Sections[*], so the
		/// array needs no mapping of its own.
		/// </summary>
		[DataMember(Name = "sections", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ChildName = "$$$__ChildLabel",
			ResourceIdPrefix = "Notifications_PushRule_Sections"
		)]
		public PushSectionNode[] Sections { get; set; }
	}
}
