using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// How exact the size of a file is.
	/// </summary>
	public enum FileSizePrecision
	{
		Exact,
		Estimate,
		Unknown,
		None = Unknown,
	}
}
