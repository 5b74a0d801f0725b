/*
 * Editor-side form of the before-return view trigger setting: a mode and a list of specific views.
 * The class-level attribute names BeforeReturnViewMapper, which attaches the converter that maps
 * this object to the server's integer-or-array value and back.
 */
namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering
{
	using System;
	using System.Collections.Generic;
	using MFiles.VAF.Configuration.JsonEditor;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using MFilesAPI;
	
	
	[DataContract()]
	[CyviRel.VaultSettingsManager.JsonValueMapper(typeof(CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering.BeforeReturnViewMapper))]
	public class BeforeReturnViewTriggeringNode
	{
		
		/// <summary>
		/// Nullable; the reverse converter leaves it null when the server value is neither an
		/// integer nor an array.
		/// </summary>
		[DataMember(Name = "mode", EmitDefaultValue = false, Order = 1)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_BeforeReturnViewTriggering_Mode", DefaultValue = BeforeReturnViewTriggerMode.Always)]
		public System.Nullable<CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering.BeforeReturnViewTriggerMode> Mode
		{
			get;
			set;
		}
		
		/// <summary>
		/// Shown only when the sibling "mode" equals 'SpecificViews'. It starts empty, and the
		/// private setter means the reverse converter clears and fills this instance rather than
		/// assigning a new list.
		/// </summary>
		[DataMember(Name = "specificViews", EmitDefaultValue = false, Order = 2)]
		[MFiles.VAF.Configuration.JsonConfEditorAttribute(Label = "$$$__Label", HelpText = "$$$__HelpText", ResourceIdPrefix = "Views_BeforeReturnViewTriggering_SpecificViews", ShowWhen=".parent{ ._children{ .key == 'mode' && .value == 'SpecificViews' } }")]
		[MFiles.VAF.Configuration.MFView( AllowEmpty = true)]
		public System.Collections.Generic.List<MFiles.VAF.Configuration.MFIdentifier> SpecificViews { get; private set; } = new List<MFiles.VAF.Configuration.MFIdentifier>();
	}
}
