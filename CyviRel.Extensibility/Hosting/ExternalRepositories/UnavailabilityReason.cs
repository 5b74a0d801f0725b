using System;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// Why an object is not available after an operation.
	/// </summary>
	public enum UnavailabilityReason
	{
		Available,
		Deleted,
		Destroyed,
	}
}
