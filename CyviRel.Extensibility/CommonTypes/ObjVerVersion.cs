using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A version of an object: a version number, the latest version, or a version in an external repository.
	/// </summary>
	[Serializable]
	public class ObjVerVersion
	{
		public ObjVerVersionType VersionSpecifier { get; set; }

		public int Version { get; set; }

		public string RepositoryObjectVersionId { get; set; } = "";

		public long SortKey { get; set; }

		public static ObjVerVersion Latest()
		{
			return new ObjVerVersion { VersionSpecifier = ObjVerVersionType.Latest, Version = -1 };
		}

		public static ObjVerVersion Unmanaged(string repositoryObjectVersionId, long sortKey)
		{
			return new ObjVerVersion { VersionSpecifier = ObjVerVersionType.RepositoryObjectVersionId, RepositoryObjectVersionId = repositoryObjectVersionId, SortKey = sortKey };
		}
	}
}
