/*
 * Groups the external-source settings under one node, holding a single file-monitor settings
 * object and a list of mail source entries; both are data-contract members shown in the
 * configuration editor.
 */
using MFiles.VAF.Configuration;
using CyviRel.VaultSettingsManager.Resources;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalSources.FileMonitor;
using CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalSources.MailSources;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.ExternalSources
{
	[DataContract]
	public class ExternalSourcesNode
	{
		/// <summary>
		/// Only administrators may change this member; with EmitDefaultValue false, a null
		/// FileMonitor is left out of the serialized data.
		/// </summary>
		[DataMember(Name = "fileMonitor", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ExternalSources_FileMonitor"
		)]
		[Security(ChangeBy = SecurityAttribute.UserLevel.Administrator)]
		public FileMonitorNode FileMonitor { get; set; }

		/// <summary>
		/// The private setter keeps the list instance fixed, and the initializer makes it empty,
		/// never null, on a new node. The list has no JsonMapping of its own; each element maps its
		/// fields to the server JSON's MailSources array.
		/// </summary>
		[DataMember(Name = "mailSources", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(
			Label = "$$$__Label",
			ChildName = "$$$__ChildLabel",
			HelpText = "$$$__HelpText",
			ResourceIdPrefix = "ExternalSources_MailSources"
		)]
		public List<MailSourcesNode> MailSources { get; private set; } = new List<MailSourcesNode>();
	}
}
