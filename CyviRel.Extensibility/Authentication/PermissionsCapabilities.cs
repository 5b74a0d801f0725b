using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	[Serializable]
	public class PermissionsCapabilities
	{
		public static object PermissionsSupport { get; set; }

		public object SupportedForObjects { get; set; }

	}
}
