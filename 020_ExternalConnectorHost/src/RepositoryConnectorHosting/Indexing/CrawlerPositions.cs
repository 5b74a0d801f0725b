using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Represents the stored crawler positions for both the full and delta crawlers.
    /// </summary>
    [DataContract]
    public class CrawlerPositions
    {
        /// <summary>
        /// The stored position for the delta crawler, or <c>null</c> if not set.
        /// </summary>
        [DataMember(IsRequired = false, Name = "deltaCrawlerPosition")]
        public string DeltaCrawlerPosition { get; set; }

        /// <summary>
        /// The stored position for the full crawler, or <c>null</c> if not set.
        /// </summary>
        [DataMember(IsRequired = false, Name = "fullCrawlerPosition")]
        public string FullCrawlerPosition { get; set; }
    }
}
