/*
 * Lists the selectable priority levels for indexing. The numbers are sparse, not consecutive, so a
 * loop or range check over 0..N would miss them. Any other number is not a named member. None is
 * the hidden zero value that an unset field holds.
 */
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing
{
	public enum PriorityClass
	{
		[JsonConfEditor(Hidden = true)]
		None = 0,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_PriorityClass_Normal")]
		Normal = 32,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_PriorityClass_Idle")]
		Idle = 64,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_PriorityClass_High")]
		High = 128,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_PriorityClass_RealTime")]
		RealTime = 256,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_PriorityClass_BelowNormal")]
		BelowNormal = 16384,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_PriorityClass_AboveNormal")]
		AboveNormal = 32768,
	}
}
