using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class WrappedStringCollection : List<string>
	{
		public WrappedStringCollection()
		{
		}

		public WrappedStringCollection(IEnumerable<string> values) : base(values ?? new string[0])
		{
		}
	}
}
