using System;

namespace CyviRel.Common.Types
{
	public static class Constants
	{
		/// <summary>
		/// The time of file time zero (1601-01-01 UTC): the server's "no time".
		/// </summary>
		public static DateTime ZeroFileTimeUtc { get; } = DateTime.FromFileTimeUtc(0);
	}
}
