using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class PropertyValueCollection : List<PropertyValue>
	{
		public PropertyValueCollection()
		{
		}

		public PropertyValueCollection(IEnumerable<PropertyValue> values) : base(values)
		{
		}
	}
}
