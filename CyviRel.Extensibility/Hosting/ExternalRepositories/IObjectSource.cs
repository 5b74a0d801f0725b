using System;
using System.Collections.Generic;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// A session that returns the data of objects.
	/// </summary>
	public interface IObjectSource
	{
		IEnumerable<ObjectVersionDataResponse> GetObjectData(IReadOnlyList<ObjectVersionIdentity> objects, HostObjectVersionDataRequest request);

		IEnumerable<VersionVisibilityCheckResponse> GetVersionVisibilityToUser(IReadOnlyList<ObjectVersionIdentity> objects);
	}
}
