using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ExtObjectInfo
	{
		public CyviRel.Common.Types.ObjectVersionExWithProperties LatestObjectVersionInfo { get; set; }

		public bool LatestVisible { get; set; }

		public CyviRel.Common.Types.ObjectLevelInfo ObjectLevelInfo { get; set; }

		public bool ObjectVisible { get; set; }

		public CyviRel.Common.Types.ObjVer OriginalObjVer { get; set; }

	}
}
