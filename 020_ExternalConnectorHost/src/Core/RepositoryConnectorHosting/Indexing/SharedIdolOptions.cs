/*
 * Exposes vault IDOL settings as IdolOptions. The host name and ports are read from the vault
 * object on each access, the index name override is always null, and the supplementary options are
 * built once in the constructor from the same vault object.
 */
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// Provides a cross-domain proxy class for <see cref="IdolOptions"/> objects.
	/// </summary>
	public class SharedIdolOptions
		: IdolOptions
	{
		private Common.Types.IdolOptions fromVault;
		private SupplementaryIdolOptions supplementaryOptions;


		public SharedIdolOptions(Common.Types.IdolOptions fromVault)
		{
			this.fromVault = fromVault;
			// Built eagerly, so SupplementaryOptions returns the same instance on every call.
			this.supplementaryOptions = new SharedSupplementaryIdolOptions(fromVault);
		}

		public override string Hostname => this.fromVault.IDOLServerHost;

		public override string IndexNameOverride => null;

		public override ushort ServerIndexingPort => this.fromVault.IDOLServerIndexingPort;

		public override ushort ServerAciPort => this.fromVault.IDOLServerACIPort;

		public override ushort DistributedIndexingPort => this.fromVault.DistributedIndexingPort;

		public override ushort DistributedAciPort => this.fromVault.DistributedACIPort;

		public override ushort DistributedAciPortForDah => this.fromVault.DistributedACIPortForDAH;

		public override ushort DistributedAciPortForDih => this.fromVault.DistributedACIPortForDIH;

		public override SupplementaryIdolOptions SupplementaryOptions => this.supplementaryOptions;
	}
}
