/*
 * Holds the client's application settings as a list of persistent content entries that starts
 * empty, is excluded from data contract serialization by IgnoreDataMember, and is hidden in the
 * configuration editor.
 */
using MFiles.VAF.Configuration;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Applications
{
	using CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.Applications.PersistentContent;

	[DataContract]
	public class ApplicationsNode
	{
		[IgnoreDataMember]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_Applications_PersistentContent", Hidden = true)]
		public List<PersistentContentNode> PersistentContent { get; private set; } = new List<PersistentContentNode>();
	}
}
