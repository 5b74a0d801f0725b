using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object version for the metadata index (MIX).
	/// </summary>
	[Serializable]
	public class ObjVerInfoForMIX
	{
		public ObjVer ObjVer { get; set; }

		public ObjID OriginalObjID { get; set; }

		public AccessControlList Acl { get; set; }

		public string ExtId { get; set; }

		public ExtIdStatus ExtIdStatus { get; set; }

		public ObjectFileCollection Files { get; set; }
	}
}
