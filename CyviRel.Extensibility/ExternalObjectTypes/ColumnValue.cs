using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	[Serializable]
	public class ColumnValue
	{
		public object Definition { get; set; }

	}
}
