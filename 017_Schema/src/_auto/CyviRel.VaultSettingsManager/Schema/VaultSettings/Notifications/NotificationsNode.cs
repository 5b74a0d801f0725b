/*
 * Defines the notifications section of vault settings as a data-contract node that the
 * configuration editor renders and that serializes under the given member names. Each scalar
 * option is nullable and starts as null, so EmitDefaultValue false leaves it out of the output
 * until a value is set. The editor's DefaultValue is declared separately from the stored value.
 * Each scalar also carries a JsonMapping to a path under $.MFServer in the mapping named
 * ServerJson. Nested nodes for built-in rules, templates and push notifications hang off the same
 * object.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications
{
	[DataContract]
	public class NotificationsNode
	{
		/// <summary>
		/// Stays null until set, so an untouched node writes no allowCustomNotifications key at
		/// all, while the editor offers true as its default.
		/// </summary>
		[DataMember
			(
				Name = "allowCustomNotifications",
				EmitDefaultValue = false,
				Order = 1
			)]
		[JsonConfEditor
			(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Notifications_AllowCustomNotifications",
				DefaultValue = true
			)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping
			(
				"ServerJson",
				"$.MFServer.AllowCustomNotifications"
			)]
		public bool? AllowCustomNotifications { get; set; } = null;
		
        /// <summary>
        /// The nested nodes have no initialiser, so each stays null unless the incoming data holds
        /// that key.
        /// </summary>
        [DataMember
			(
				Name = "builtInRules",
				EmitDefaultValue = false,
				Order = 99
			)]
		[JsonConfEditor
			(
				Label = "$$$__Label", 
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Notifications_BuiltInRules"
			)]
		public BuiltInRules.BuiltInRulesNode BuiltInRules { get; set; }

		/// <summary>
		/// With int? the default is null, so an explicit 0 is still written. A plain int would drop
		/// 0 under EmitDefaultValue false.
		/// </summary>
		[DataMember
			(
				Name = "maxMatchesFilterEventsToCreate",
				EmitDefaultValue = false,
				Order = 99
			)]
		[JsonConfIntegerEditor
			(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				DefaultValue = 20000,
				ResourceIdPrefix = "Notifications_MaxMatchesFilterEventsToCreate"
			)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping
			(
				"ServerJson",
				"$.MFServer.NotificationGenerator.MaxMatchesFilterEventsToCreate"
			)]
		public int? MaxMatchesFilterEventsToCreate { get; set; } = null;

		[DataMember
			(
				Name = "maxResultsForMatchesFilterEvents",
				EmitDefaultValue = false,
				Order = 99
			)]
		[JsonConfIntegerEditor
			(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				DefaultValue = 100000,
				ResourceIdPrefix = "Notifications_MaxResultsForMatchesFilterEvents"
			)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping
			(
				"ServerJson",
				"$.MFServer.NotificationGenerator.MaxResultsForMatchesFilterEvents"
			)]
		public int? MaxResultsForMatchesFilterEvents { get; set; } = null;

		[DataMember
			(
				Name = "newAssignmentSenderFromSettings",
				EmitDefaultValue = false,
				Order = 99
			)]
		[JsonConfEditor
			(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				DefaultValue = false,
				ResourceIdPrefix = "Notifications_NewAssignmentSenderFromSettings"
			)]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping
			(
				"ServerJson",
				"$.MFServer.NotificationGenerator.NewAssignmentSenderFromSettings"
			)]
		public bool? NewAssignmentSenderFromSettings { get; set; } = null;

		/// <summary>
		/// ShowWhen looks up the sibling by its serialized name and shows this field only when that
		/// value is exactly true. Changing the DataMember name of NewAssignmentSenderFromSettings
		/// would hide this field for good.
		/// </summary>
		[DataMember
			(
				Name = "useReplyToWithNewAssignments",
				EmitDefaultValue = false,
				Order = 99
			)]
		[JsonConfEditor
			(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				DefaultValue = false,
				ShowWhen = ".parent._children{ .key == 'newAssignmentSenderFromSettings' && .value == true }",
				ResourceIdPrefix = "Notifications_UseReplyToWithNewAssignments"
			)]
		[Feature("us9958_AllowReplyTo")]
		[MFiles.VAF.Configuration.JsonMapping.JsonMapping
			(
				"ServerJson",
				"$.MFServer.NotificationGenerator.UseReplyToWithNewAssignments"
			)]
		public bool? UseReplyToWithNewAssignments { get; set; } = null;
		
        [DataMember
			(
				Name = "notificationTemplates",
				EmitDefaultValue = false,
				Order = 99
			)]
		[JsonConfEditor
			(
				Label = "$$$__Label",
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Notifications_NotificationTemplates"
			)]
		[Feature("F8284_MoveNotificationTemplatesToAvs")]
        public Schema.VaultSettings.Notifications.Templates.NotificationTemplatesNode NotificationTemplates { get; set; }

        [DataMember
			(
				Name = "pushNotifications",
				EmitDefaultValue = false,
				Order = 99
			)]
		[JsonConfEditor
			(
				Label = "$$$__Label", 
				HelpText = "$$$__HelpText",
				ResourceIdPrefix = "Notifications_PushNotifications"
			)]
		public PushNotifications.PushNotificationsNode PushNotifications { get; set; }
	}
}
