using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Helper class for serializing the indexing state.
    /// </summary>
    [DataContract]
    public class IndexingState
    {
        /// <summary>
        /// The current version of the indexing state.
        /// </summary>
        public const int CurrentVersion = 2;

        /// <summary>
        /// The version of the persisted index state.
        /// </summary>
        /// <remarks>
        /// Necessary for the serializing indexing state.
        /// </remarks>
        [DataMember(Name = "version")]
        public int Version { get; set; }

        /// <summary>
        /// The state of the crawler. 
        /// </summary>
        [DataMember(Name = "crawlerState")]
        public string CrawlerPosition { get; set; }
      
        /// <summary>
        /// The list of items that needs to be indexed quickly.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "This is a data object and we want to be able to assign all members directly.")]
        [DataMember(Name = "indexQuickly")]
        public List<Identity> IndexQuickly { get; set; }
    }
}
