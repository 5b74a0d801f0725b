/*
 * Holds the push notification settings: an enable flag plus the Azure Notification Hub name and
 * connection string. All three map to fields under MFServer.NotificationGenerator in the server
 * JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Resources;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Notifications.PushNotifications
{
	/// <summary>
	/// The hub name and connection string can be changed only by administrators; the enable flag
	/// has no such restriction here.
	/// </summary>
	[DataContract]
	public class PushNotificationsNode
	{
		/// <summary>
		/// Nullable, so null means unset and is omitted; the editor shows false in that case.
		/// </summary>
		[DataMember(Name = "pushNotificationsEnabled", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_PushNotifications_PushNotificationsEnabled",
			DefaultValue = false
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationGenerator.PushNotificationsEnabled"
		)]
		public bool? PushNotificationsEnabled { get; set; }

		/// <summary>
		/// Only an administrator may change the hub name; a null name is not serialized.
		/// </summary>
		[DataMember(Name = "azureNotificationHubName", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_PushNotifications_AzureNotificationHubName"
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationGenerator.AzureNotificationHubName"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.Administrator)]
		public string AzureNotificationHubName { get; set; }

		/// <summary>
		/// Marked IsPassword and limited to administrator changes, so the editor handles the
		/// connection string as a password field.
		/// </summary>
		[DataMember(Name = "azureNotificationHubConnectionString", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "Notifications_PushNotifications_AzureNotificationHubConnectionString"
		)]
		[JsonMapping(
			Conf.ServerJson,
			"$.MFServer.NotificationGenerator.AzureNotificationHubConnectionString"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.Administrator, IsPassword = true)]
		public string AzureNotificationHubConnectionString { get; set; }
	}
}
