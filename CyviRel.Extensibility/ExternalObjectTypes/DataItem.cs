using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	[Serializable]
	public class DataItem
	{
		public object GetValue(int arg0)
		{
			throw new NotImplementedException();
		}

		public object[] GetValues(int[] arg0)
		{
			throw new NotImplementedException();
		}

	}
}
