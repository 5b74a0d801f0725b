/*
 * Defines one email notification template rule. It pairs a rule number picked from the vault's
 * notification rules with an ordered array of email sections, and the rule number maps to
 * EmailRules[*].RuleNumber in the server JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.EmailRule.EmailSection;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.EmailRule
{
	/// <summary>
	/// The editor labels each rule by its rule number.
	/// </summary>
	[DataContract]
	[JsonConfEditor(NameMember = "ruleNumber")]
	public class EmailRuleNode
	{
		/// <summary>
		/// The options come from RuleName: -1 stands for Default, and any other value is a
		/// notification rule ID read from the vault.
		/// </summary>
		[DataMember(Name = "ruleNumber", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			TypeEditor = "options",
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_EmailRule_Number"
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationTemplates.EmailRules[*].RuleNumber"
		)]
		[ValueOptions(typeof(RuleName))]
		public int Rule { get; set; }

		/// <summary>
		/// The array has no initializer, so it is null until set. It has no mapping of its own;
		/// each EmailSectionNode maps into EmailRules[*].Sections[*].
		/// </summary>
		[DataMember(Name = "sections", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ChildName = "$$$__ChildLabel",
			ResourceIdPrefix = "Notifications_EmailRule_Sections"
		)]
		public EmailSectionNode[] Sections { get; set; }
	}
}
