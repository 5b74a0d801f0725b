using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a version of a file of an object.
	/// </summary>
	[Serializable]
	public class ObjectFileVersionIdentity : Identity
	{
		public ObjectFileVersionIdentity(ObjectIdentity objectIdentity, FileVersionIdentity fileIdentity) : base(fileIdentity?.Id)
		{
			this.ObjectIdentity = objectIdentity;
			this.FileIdentity = fileIdentity;
		}

		public ObjectIdentity ObjectIdentity { get; }

		public FileVersionIdentity FileIdentity { get; }

		protected override string Key => this.ObjectIdentity + "|" + this.FileIdentity;
	}
}
