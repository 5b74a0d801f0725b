/*
 * Groups the client's drag-and-drop options: two nullable flags mapped to keys under MFShell in
 * the registry JSON, plus a nested restrictions node whose own members carry their mappings.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.DragandDropOperations
{
	using Restrictions;
	[DataContract]
	public class DragAndDropOperationsNode
	{
		[DataMember(Name = "enableVirtualObjectsAsDropTargets", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_DragandDropOperations_EnableVirtualObjectsAsDropTargets", DefaultValue = true)]
		[JsonMapping("RegistryJson", "$.MFShell.EnableVirtualObjectsAsDropTargets")]
		public bool? EnableVirtualObjectsAsDropTargets { get; set; }

		/// <summary>
		/// This has no mapping of its own; when it is null it is left out of the output, along with
		/// every restriction inside it.
		/// </summary>
		[DataMember(Name = "restrictions", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_DragandDropOperations_Restrictions")]
		public RestrictionsNode Restrictions { get; set; }

		/// <summary>
		/// The editor default is false, but the property stays null until it is set, and null is
		/// omitted when serialized.
		/// </summary>
		[DataMember(Name = "openCopyOrMoveDialogOnLeftButtonDnD", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_DragandDropOperations_OpenCopyOrMoveDialogOnLeftButtonDnD", DefaultValue = false)]
		[JsonMapping("RegistryJson", "$.MFShell.ObjectListing.OpenCopyOrMoveDialogOnLeftButtonDnD")]
		public bool? OpenCopyOrMoveDialogOnLeftButtonDnD { get; set; }
	}
}
