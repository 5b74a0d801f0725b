using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public static class Constants
	{
		public static System.DateTime ZeroFileTimeUtc { get; set; }

	}
}
