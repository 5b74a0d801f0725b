using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalObjectTypes
{
	public static class ConnectionStringHelper
	{
		public static void Split(string arg0, out string arg1, out string arg2)
		{
			throw new NotImplementedException();
		}

	}
}
