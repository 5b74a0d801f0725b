using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a file of the repository, any version.
	/// </summary>
	[Serializable]
	[DataContract]
	public class FileIdentity : Identity
	{
		public FileIdentity(string id) : base(id)
		{
		}
	}
}
