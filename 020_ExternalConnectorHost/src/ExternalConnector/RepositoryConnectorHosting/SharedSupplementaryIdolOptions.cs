/*
 * Supplies IDOL-specific supplementary settings from the vault's IDOL options. A content-limits
 * object is built from the same vault options, and the ANSI encoding and language-analyzer
 * settings receive fixed or default values. Most other getters pass the vault value through
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    public class SharedSupplementaryIdolOptions
        : SupplementaryIdolOptions
    {
        public SharedSupplementaryIdolOptions(Common.Types.IdolOptions fromVault)
        {
            this.fromVault = fromVault;
            // Content limits are built once and share the same vault options instance, so both
            // objects read from one source.
            this.contentLimits = new SharedSearchEngineContentLimits(fromVault);
        }

        public override ushort CfsPort
        {
            get { return this.fromVault.CFSPort; }
        }

        public override IdolAnsiEncoding ImportOriginalEncodingForAnsi
        {
            // Always reports Cp1252 whatever the vault says. A vault-specific encoding string is
            // exposed separately through the override property below.
            get { return IdolAnsiEncoding.Cp1252; }
        }

        public override string ImportOriginalEncodingForAnsiOverride
        {
            get { return this.fromVault.ImportOriginalEncodingForANSI; }
        }

        public override bool UseLanguageAnalyzer
        {
            // UseLA is nullable, and an unset value counts as true, so the language analyzer is on
            // unless the vault explicitly turns it off.
            get { return this.fromVault.UseLA.GetValueOrDefault(true); }
        }

        public override SearchEngineContentLimits ContentLimits
        {
            get { return this.contentLimits; }
        }

        public override uint DistributedIndexPropagationThreshold
        {
            get { return this.fromVault.DistributedIndexPropagationThreshold; }
        }

        public override List<int> ObjectTypesSearchedSeparately
        {
            // ToList builds a new list on every read. Callers that modify the returned list
            // therefore do not alter the vault's collection, and two reads never return the same
            // instance.
            get { return this.fromVault.ObjectTypesSearchedSeparately.ToList(); }
        }

        public override bool UseCfs
        {
            get { return this.fromVault.UseCfs; }
        }

        public override uint MetadataIndexingBatchSize
        {
            get { return this.fromVault.MetadataIndexingBatchSize; }
        }

        public override uint FiledataIndexingBatchSize
        {
            get { return this.fromVault.FiledataIndexingBatchSize; }
        }

        private Common.Types.IdolOptions fromVault;
        private SearchEngineContentLimits contentLimits;
    }
}
