using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.Common
{
	public static class HostExceptionHelper
	{
		public static System.Exception ConvertToAppDomainSafeException(System.Exception arg0)
		{
			throw new NotImplementedException();
		}

		public static string GetExceptionTypeName(System.Exception arg0, object arg1)
		{
			throw new NotImplementedException();
		}

		public static bool HasNonSerializableException(System.Exception arg0)
		{
			throw new NotImplementedException();
		}

	}
}
