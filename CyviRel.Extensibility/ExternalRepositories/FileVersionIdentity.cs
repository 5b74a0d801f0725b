using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Identifies a version of a file of the repository, or its latest version.
	/// </summary>
	[Serializable]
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

		public string FileVersionId { get; }

		public long SortKey { get; }

		public bool IsLatest { get; }

		protected override string Key => base.Key + "/" + (this.IsLatest ? "latest" : this.FileVersionId);
	}
}
