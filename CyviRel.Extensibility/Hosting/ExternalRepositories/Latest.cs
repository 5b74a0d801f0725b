using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// Identities of the latest version of an object or a file, whatever that version is.
	/// </summary>
	public static class Latest
	{
		public static CyviRel.Extensibility.ExternalRepositories.ObjectVersionIdentity ObjectVersionIdentity(string type, string id)
		{
			return new CyviRel.Extensibility.ExternalRepositories.ObjectVersionIdentity(type, id);
		}

		public static CyviRel.Extensibility.ExternalRepositories.ObjectVersionIdentity ObjectVersionIdentity(ObjectIdentity objectIdentity)
		{
			return ObjectVersionIdentity(objectIdentity.Type, objectIdentity.Id);
		}

		public static CyviRel.Extensibility.ExternalRepositories.FileVersionIdentity FileVersionIdentity(string id)
		{
			return new CyviRel.Extensibility.ExternalRepositories.FileVersionIdentity(id);
		}
	}
}
