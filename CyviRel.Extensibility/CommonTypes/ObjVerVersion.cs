using System;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A version of an object: a version number, the latest version, or a version in an external repository.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ObjVerVersion
	{
		[DataMember]
		public ObjVerVersionType VersionSpecifier { get; set; }

		[DataMember]
		public int Version { get; set; }

		[DataMember]
		public string RepositoryObjectVersionId { get; set; } = "";

		[DataMember]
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
