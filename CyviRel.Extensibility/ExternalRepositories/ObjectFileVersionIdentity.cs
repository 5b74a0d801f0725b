using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a version of a file of an object.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ObjectFileVersionIdentity : Identity
	{
		public ObjectFileVersionIdentity(ObjectIdentity objectIdentity, FileVersionIdentity fileIdentity) : base(fileIdentity?.Id)
		{
			this.ObjectIdentity = objectIdentity;
			this.FileIdentity = fileIdentity;
		}

		[DataMember]
		public ObjectIdentity ObjectIdentity { get; private set; }

		[DataMember]
		public FileVersionIdentity FileIdentity { get; private set; }

		protected override string Key => this.ObjectIdentity + "|" + this.FileIdentity;
	}
}
