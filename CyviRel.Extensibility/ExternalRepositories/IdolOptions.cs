using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The IDOL search engine that indexes a repository.
	/// </summary>
	[Serializable]
	public class IdolOptions
	{
		public virtual IdolVersion Version { get; }

		public virtual string Hostname { get; }

		/// <summary>
		/// An index name to use instead of the one the host derives, if set.
		/// </summary>
		public virtual string IndexNameOverride { get; }

		public virtual ushort ServerIndexingPort { get; }

		public virtual ushort ServerAciPort { get; }

		public virtual ushort DistributedIndexingPort { get; }

		public virtual ushort DistributedAciPort { get; }

		public virtual ushort DistributedAciPortForDah { get; }

		public virtual ushort DistributedAciPortForDih { get; }

		public virtual SupplementaryIdolOptions SupplementaryOptions { get; }
	}
}
