using System.Collections.Generic;
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Indexing results for the object metadata.
    /// </summary>
    public class MetadataIndexingResult
        : IndexingResult
    {
        /// <summary>
        /// The object information.
        /// </summary>
        public ObjIDInfoForMIX Object { get; set; }

        /// <summary>
        /// The object versions.
        /// </summary>
        public IReadOnlyList<ObjVerDataForMIX> Versions { get; set; }
    }
}
