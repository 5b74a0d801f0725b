using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The data that an index holds. The names of the older indexer generation stand for the same values.
	/// </summary>
	public enum IndexedDataType
	{
		Metadata,
		FileData,
		Combined,

		Version = Metadata,
		MetadataOnly = Metadata,
		Filedata = FileData,
		FileDataOnly = FileData,
		Both = Combined,
	}
}
