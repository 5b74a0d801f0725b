using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class Class
	{
		public int ObjectType { get; set; }

	}
}
