using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ExtObjectInfo
	{
		public ObjectVersionExWithProperties LatestObjectVersionInfo { get; set; }

		public bool LatestVisible { get; set; }

		public ObjectLevelInfo ObjectLevelInfo { get; set; }

		public bool ObjectVisible { get; set; }

		public ObjVer OriginalObjVer { get; set; }
	}
}
