/*
 * Exposes the vault's IDOL content size limits through the extensibility API's content-limit
 * contract. Each getter returns the matching vault value unchanged; the vault's KB-suffixed names
 * map to the Kb-suffixed overrides with no unit conversion.
 */
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    public class SharedSearchEngineContentLimits
        : SearchEngineContentLimits
    {
        public SharedSearchEngineContentLimits(Common.Types.IdolOptions fromVault)
        {
            // The vault options are kept by reference and read on every property access rather
            // than copied into fields.
            this.fromVault = fromVault;
        }

        public override uint MaxFieldLengthKb
        {
            get { return this.fromVault.MaxFieldLengthKB; }
        }

        public override uint SamplingFieldLengthKb
        {
            get { return this.fromVault.SamplingFieldLengthKB; }
        }

        public override uint MaxSubFileCount
        {
            get { return this.fromVault.MaxSubFileCount; }
        }

        public override uint MaxTotalSubFileLengthKb
        {
            get { return this.fromVault.MaxTotalSubFileLengthKB; }
        }

        public override uint MaxTotalFileDataLengthKb
        {
            get { return this.fromVault.MaxTotalFileDataLengthKB; }
        }

        private Common.Types.IdolOptions fromVault;
    }
}
