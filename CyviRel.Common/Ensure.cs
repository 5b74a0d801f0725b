using System;

namespace CyviRel
{
	/// <summary>
	/// Argument checks.
	/// </summary>
	public static class Ensure
	{
		public static void NotNull(object value, string name)
		{
			if (value == null)
				throw new ArgumentNullException(name);
		}
	}
}
