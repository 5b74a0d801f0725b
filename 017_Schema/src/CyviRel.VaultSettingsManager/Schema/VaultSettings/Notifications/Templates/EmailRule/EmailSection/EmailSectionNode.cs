/*
 * Describes one section of an email template. The section's type and its entry text map to
 * EmailRules[*].Sections[*] in the server JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.EmailRule.EmailSection
{
	/// <summary>
	/// The editor labels each section entry by its section type.
	/// </summary>
	[DataContract]
	[JsonConfEditor(NameMember = "section")]
	public class EmailSectionNode
	{
		/// <summary>
		/// A required choice among SectionTypes values.
		/// </summary>
		[DataMember(Name = "section", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_EmailRule_Sections_Section",
			IsRequired = true
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationTemplates.EmailRules[*].Sections[*].Section"
		)]
		public SectionTypes Section { get; set; }

		/// <summary>
		/// The entry text is edited with the placeholder-text editor in its "notificationTemplate"
		/// environment. A null entry is not serialized.
		/// </summary>
		[DataMember(Name = "entry", EmitDefaultValue = false, Order = 1)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationTemplates.EmailRules[*].Sections[*].Entry"
		)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			TypeEditor = "placeholderText",
			Options = "{ \"environment\": \"notificationTemplate\" }",
			ResourceIdPrefix = "Notifications_EmailRule_Sections_Entry"
		)]
		public string Entry { get; set; }
	}
}
