using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class PropertyValue
	{
		public CyviRel.Common.Types.DataType DataType { get; set; }

		public int PropertyDef { get; set; }

		public static object PropertyDefEqualityComparer { get; set; }

		public CyviRel.Common.Types.TypedValue Value { get; set; }

	}
}
