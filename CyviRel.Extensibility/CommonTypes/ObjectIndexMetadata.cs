using System;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ObjectIndexMetadata
	{
		public DateTime LastModifiedForIndexing { get; set; }

		public LogicalTimestamp VersionForIX { get; set; }
	}
}
