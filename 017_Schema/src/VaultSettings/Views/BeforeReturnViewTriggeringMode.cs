/*
 * Selects one of three triggering modes, one at a time. Always is 0, so an unset field holds
 * Always. Unlike the other enums here, there is no hidden zero placeholder.
 */
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Views.BeforeReturnViewTriggering
{
	public enum BeforeReturnViewTriggerMode
	{
		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_BeforeReturnViewTriggeringMode_Always")]
		Always = 0,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_BeforeReturnViewTriggeringMode_Never")]
		Never = 1,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Views_BeforeReturnViewTriggeringMode_SpecificViews")]
		SpecificViews = 2,
	}
}
