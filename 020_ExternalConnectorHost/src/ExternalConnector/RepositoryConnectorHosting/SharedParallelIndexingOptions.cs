/*
 * Turns a vault partitioning rule into a fixed count of parallel indexers, accepting only the
 * vault-partition-count mode.
 */
using System;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    public class SharedParallelIndexingOptions : ParallelIndexingOptions
    {
        public SharedParallelIndexingOptions(Common.Types.IndexerPartitioningRule partitioningRule)
        {
            // Any other partitioning mode is rejected at construction with an ArgumentException
            // whose message is the mode's name, so an instance always reflects a vault partition
            // count.
            if (partitioningRule.PartitioningMode != Common.Types.IndexerPartitioningMode.VaultPartitionCount)
            {
                throw new ArgumentException(string.Format("{0}", partitioningRule.PartitioningMode),
                    "partitioningRule");
            }

            // The count is clamped to at least one. For example, 4 gives 4 indexers, while 1 or 0
            // both give a single indexer.
            if (partitioningRule.PartitionCount > 1u)
            {
                this.parallelIndexers = partitioningRule.PartitionCount;
            }
            else
            {
                this.parallelIndexers = 1u;
            }
        }

        public override uint ParallelIndexers
        {
            get { return this.parallelIndexers; }
        }

        private uint parallelIndexers;
    }
}
