/*
 * Chooses what gets indexed, one value at a time, because the enum has no [Flags]. Undefined is
 * the hidden zero value that an unset field takes.
 */
using MFiles.VAF.Configuration;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Search.Indexing
{
	public enum IndexedDataType
	{
		[JsonConfEditor(Hidden = true)]
		Undefined = 0,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_IndexedDataType_Metadata")]
		Metadata = 1,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_IndexedDataType_FileData")]
		FileData = 2,

		[JsonConfEditor(Label = "$$$__Label",
			ResourceIdPrefix = "Indexing_IndexedDataType_Combined")]
		Combined = 3,
	} // enum
} // namespace
