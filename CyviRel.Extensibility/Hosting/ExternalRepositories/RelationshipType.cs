using System;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The direction of a relationship between objects.
	/// </summary>
	public enum RelationshipType
	{
		FromThis,
		ToThis,
	}
}
