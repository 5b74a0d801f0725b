using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class ExternalQuickIndexingObject
	{
		public CyviRel.Common.Types.ObjID ID { get; set; }

		public long Timestamp { get; set; }

	}
}
