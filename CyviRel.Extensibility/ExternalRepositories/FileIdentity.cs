using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a file of the repository, any version.
	/// </summary>
	[Serializable]
	public class FileIdentity : Identity
	{
		public FileIdentity(string id) : base(id)
		{
		}
	}
}
