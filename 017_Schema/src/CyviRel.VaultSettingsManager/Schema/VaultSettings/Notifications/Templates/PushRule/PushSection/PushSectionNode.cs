/*
 * Describes one section of a push template. The section type and entry text map to
 * PushRules[*].Sections[*] in the server JSON, matching the email section layout.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.Templates.PushRule.PushSection
{
	/// <summary>
	/// Each section is labelled in the editor by its type.
	/// </summary>
	[DataContract]
	[JsonConfEditor(NameMember = "section")]
	public class PushSectionNode
	{
		/// <summary>
		/// The section type is required and takes its values from SectionTypes.
		/// </summary>
		[DataMember(Name = "section", EmitDefaultValue = false, Order = 1)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_PushRule_Sections_Section",
			IsRequired = true
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationTemplates.PushRules[*].Sections[*].Section"
		)]
		public SectionTypes Section { get; set; }

		/// <summary>
		/// The entry uses the placeholder-text editor in its "notificationTemplate" environment; a
		/// null entry is omitted from the serialized data.
		/// </summary>
		[DataMember(Name = "entry", EmitDefaultValue = false, Order = 1)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationTemplates.PushRules[*].Sections[*].Entry"
		)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			TypeEditor = "placeholderText",
			Options = "{ \"environment\": \"notificationTemplate\" }",
			ResourceIdPrefix = "Notifications_PushRule_Sections_Entry"
		)]
		public string Entry { get; set; }
	}
}
