using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// How exact the size of a file that a connector reports is.
	/// </summary>
	public enum FileSizePrecision
	{
		Exact,
		Estimate,
		Unknown,
		None = Unknown,
	}
}
