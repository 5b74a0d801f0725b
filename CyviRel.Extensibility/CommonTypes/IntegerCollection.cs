using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class IntegerCollection : List<int>
	{
		public System.Collections.Generic.List<int> Arg0 { get; set; }

		public IntegerCollection(System.Collections.Generic.List<int> arg0)
		{
			Arg0 = arg0;
		}

	}
}
