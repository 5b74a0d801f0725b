/*
 * Holds the email and push notification template rule arrays. It also provides RuleName, which
 * lists the selectable rule numbers: a Default option followed by the notification rules defined
 * in the current vault.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.AdminConfigurations;
using MFiles.VAF.Configuration.JsonEditor;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.EmailRule;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.PushRule;
using MFilesAPI;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates
{
	/// <summary>
	/// Both arrays can be changed at the AdminPluginRead user level.
	/// </summary>
	[DataContract]
	public class NotificationTemplatesNode
	{
		/// <summary>
		/// This array is null until set, and a null array is omitted from the serialized data.
		/// </summary>
		[DataMember(Name = "emailRule", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ChildName = "$$$__ChildLabel",
			ResourceIdPrefix = "Notifications_EmailRule"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.AdminPluginRead)]
		public EmailRuleNode[] EmailRule { get; set; }

		/// <summary>
		/// Like the email rules, this array is null until set.
		/// </summary>
		[DataMember(Name = "pushRule", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ChildName = "$$$__ChildLabel",
			ResourceIdPrefix = "Notifications_PushRule"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.AdminPluginRead)]
		public PushRuleNode[] PushRule { get; set; }
	}

	/// <summary>
	/// Builds the rule-number options that EmailRuleNode and PushRuleNode reference through
	/// ValueOptions.
	/// </summary>
	internal class RuleName : IStableValueOptionsProvider
	{
		/// <summary>
		/// The vault is read on each call, so the list reflects the rules that exist at that
		/// moment.
		/// </summary>
		public IEnumerable<ValueOption> GetOptions(IConfigurationRequestContext context)
		{
			var options = new List<ValueOption>();

			// Default comes first with the value -1. Example: a vault with rule 3 named "A" gives
			// the list [-1 Default, 3 A].
			options.Add(new ValueOption
			{
				Value = -1,
				Label = "Default",
				HelpText = Resources.TextResources.Notifications_Rules_Default__HelpText
			});

			// One option per vault rule, keyed by rule ID and labelled by name, in the order the
			// vault returns them.
			foreach (KeyNamePair kvp in context.Vault.NotificationOperations.GetNotificationRuleNamesByID())
				options.Add(new ValueOption
				{
					Value = kvp.Key,
					Label = kvp.Name
				});

			// At least the Default option is always present, even when the vault has no rules.
			return options;
		}
	}
}
