using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object for the metadata index (MIX).
	/// </summary>
	[Serializable]
	public class ObjIDInfoForMIX
	{
		public ObjID ObjID { get; set; }

		public bool Destroyed { get; set; }

		public ObjVerVersion LatestCheckedInVersion { get; set; }

		public LogicalTimestamp VersionForMIX { get; set; }

		public ItemFlags ObjectFlags { get; set; }

		public DateTime LastModifiedForIndexing { get; set; }
	}
}
