using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The data that an index holds.
	/// </summary>
	public enum IndexedDataType
	{
		Metadata,
		FileData,
		Combined,
		Version,
		Both,
		MetadataOnly,
		FileDataOnly,
		Filedata = FileData,
	}
}
