using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Indexer parameters. Used to find objects to index, for example, as well as to control certain aspects of indexing.
    /// </summary>
    public abstract class IndexerParameterBase<TDerivedClass>
    {
        /// <summary>
        /// Creates a copy of these parameters that uses the given control flags.
        /// </summary>
        /// <param name="flagsOverride">The flags that should be used for the next batch.</param>
        /// <returns>A new parameter object.</returns>
        abstract public TDerivedClass OverrideControlFlags(IndexingRequestFlags flagsOverride);
        
      /// <summary>
        /// Indicates how many items should be included in each batch.
        /// </summary>
        public uint RequestedObjects { get; set; }

        /// <summary>
        /// Indicates which mode we should index in.
        /// </summary>
        public IndexingRequestFlags ControlFlags { get; set; }
    }
}
