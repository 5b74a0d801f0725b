using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The IDOL search engine that indexes a repository.
	/// </summary>
	[Serializable]
	public class IdolOptions
	{
		public virtual IdolVersion Version { get; set; }

		public virtual string Hostname { get; set; }

		/// <summary>
		/// An index name to use instead of the one the host derives, if set.
		/// </summary>
		public virtual string IndexNameOverride { get; set; }

		public virtual ushort ServerIndexingPort { get; set; }

		public virtual ushort ServerAciPort { get; set; }

		public virtual ushort DistributedIndexingPort { get; set; }

		public virtual ushort DistributedAciPort { get; set; }

		public virtual ushort DistributedAciPortForDah { get; set; }

		public virtual ushort DistributedAciPortForDih { get; set; }

		public virtual SupplementaryIdolOptions SupplementaryOptions { get; set; } = new SupplementaryIdolOptions();
	}
}
