using System;
using System.Runtime.Serialization;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a version of a file of the repository, or its latest version.
	/// </summary>
	[Serializable]
	[DataContract]
	public class FileVersionIdentity : FileIdentity
	{
		public FileVersionIdentity(string id, string fileVersionId, long sortKey) : base(id)
		{
			this.FileVersionId = fileVersionId;
			this.SortKey = sortKey;
		}

		/// <summary>
		/// The latest version of a file (see <see cref="Hosting.ExternalRepositories.Latest"/>).
		/// </summary>
		internal FileVersionIdentity(string id) : base(id)
		{
			this.IsLatest = true;
		}

		[DataMember]
		public string FileVersionId { get; private set; }

		[DataMember]
		public long SortKey { get; private set; }

		[DataMember]
		public bool IsLatest { get; private set; }

		protected override string Key => base.Key + "/" + (this.IsLatest ? "latest" : this.FileVersionId);
	}
}
