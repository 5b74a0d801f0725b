using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ObjectTypeBasic
	{
		public CyviRel.Common.Types.AccessControlList AccessControlList { get; set; }

		public object ObjectTypeFlags { get; set; }

	}
}
