using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class IntegerCollection : List<int>
	{
		public IntegerCollection()
		{
		}

		public IntegerCollection(IEnumerable<int> values) : base(values ?? new int[0])
		{
		}
	}
}
