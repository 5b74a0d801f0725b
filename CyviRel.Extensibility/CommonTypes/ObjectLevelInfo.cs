using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The version-independent information of an object.
	/// </summary>
	[Serializable]
	public class ObjectLevelInfo
	{
		public ObjID ObjID { get; set; }

		public ObjID OriginalObjID { get; set; }

		public ObjVerVersion LatestCheckedInVersion { get; set; }

		public DateTime Created { get; set; }

		public string ExtID { get; set; }

		public ExtIdStatus ExtIDStatus { get; set; }

		public string IconID { get; set; }

		public ItemID AssociatedViewID { get; set; }

		public ItemID PrimaryViewID { get; set; }

		public ObjectCapabilityFlags ObjectCapabilityFlags { get; set; } = new ObjectCapabilityFlags();

		public ItemFlags ItemFlags { get; set; } = new ItemFlags();
	}
}
