using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// A class that represents indexing result for combined indexing
    /// </summary>
    public class CombinedIndexingResult : IndexingResult
    {
        /// <summary>
        /// The object metadata
        /// </summary>
        public ObjectDataForIX Object { get; set; }
    }
}
