using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum IndexedDataType
	{
		Both,
		Combined,
		FileData,
		FileDataOnly,
		Metadata,
		MetadataOnly,
		Version,
	}
}
