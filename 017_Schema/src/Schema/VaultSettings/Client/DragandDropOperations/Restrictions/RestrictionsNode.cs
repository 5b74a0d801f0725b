/*
 * Holds the restrictions on dragging or pasting content out of the client, mapped to keys under
 * MFShell.PreventExportFromDesktop in the registry JSON.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.JsonMapping;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Client.DragandDropOperations.Restrictions
{
	[DataContract]
	public class RestrictionsNode
	{
		/// <summary>
		/// This enum is not nullable, unlike the flag below, so it is never unset; because
		/// EmitDefaultValue is false, its zero value is left out of the serialized output.
		/// </summary>
		[DataMember(Name = "preventDropAndPasteOutFromMFiles", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_DragandDropOperations_Restrictions_PreventDropAndPasteOutFromMFiles", DefaultValue = PreventDropAndPasteMode.Never)]
		[JsonMapping("RegistryJson", "$.MFShell.PreventExportFromDesktop.PreventDropAndPasteOutFromMFiles")]
		public PreventDropAndPasteMode PreventDropAndPasteOutFromMFiles { get; set; }

		[DataMember(Name = "failDropAndPasteSilently", EmitDefaultValue = false, Order = 99)]
		[JsonConfEditor(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Client_DragandDropOperations_Restrictions_FailDropAndPasteSilently", DefaultValue = false)]
		[JsonMapping("RegistryJson", "$.MFShell.PreventExportFromDesktop.FailDropAndPasteSilently")]
		public bool? FailDropAndPasteSilently { get; set; }
	}
}
