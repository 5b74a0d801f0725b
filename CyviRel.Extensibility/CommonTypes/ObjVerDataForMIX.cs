using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The data of an object version for the metadata index (MIX).
	/// </summary>
	[Serializable]
	public class ObjVerDataForMIX
	{
		public ObjVerInfoForMIX ObjVerInfoForMIX { get; set; }

		public ObjectVersionEx ObjectData { get; set; }

		public PropertyValueCollection PropertyValues { get; set; }

		public PropertyValue VersionCommnentHistory { get; set; }

		public FolderCollection RepositoryPath { get; set; }
	}
}
