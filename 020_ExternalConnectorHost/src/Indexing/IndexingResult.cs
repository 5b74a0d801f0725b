using System.Collections.Generic;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Base class for individual indexing results.
    /// </summary>
    public abstract class IndexingResult
    {
        /// <summary>
        /// The identity of the object.
        /// </summary>
        public ObjectVersionIdentity ObjectIdentity { get; set; }
    }

    /// <summary>
    /// A container for the indexing results.
    /// </summary>
    /// <typeparam name="TIndexingResult">The type for the individual indexing results.</typeparam>
    public class IndexingResults<TIndexingResult>
    {
        /// <summary>
        /// The latest version of the received batch.
        /// </summary>
        public LogicalTimestamp LastSeenVersion { get; set; }
        
        /// <summary>
        /// The list of objects, i.e., the results.
        /// </summary>
        public IReadOnlyList<TIndexingResult> Results { get; set; } = new List<TIndexingResult>();

        /// <summary>
        /// Describes the data availability for the given indexing type in this indexing result.
        /// </summary>
        public IndexerDataAvailability DataAvailability { get; set; }
    }
}
