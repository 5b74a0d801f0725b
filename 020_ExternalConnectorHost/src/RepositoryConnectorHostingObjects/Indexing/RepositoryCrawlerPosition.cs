using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Represents the current position in crawling. Used to avoid having to crawl from scratch.
    /// </summary>
    /// <remarks>
    /// Note that backwards compatibility of this data structure is important (for restarts).
    /// </remarks>
    [DataContract]
    public class RepositoryCrawlerPosition
    {
        /// <summary>
        /// The type of crawler.
        /// </summary>
        [DataMember(IsRequired = false, Name = "type")]
        public CrawlerType Type { get; set; }

        /// <summary>
        /// The position of the delta crawler.
        /// </summary>
        [DataMember(IsRequired = false, Name = "deltaCrawlerPosition")]
        public string DeltaCrawlerPosition { get; set; }
        /// <summary>
        /// The position of the full crawler.
        /// </summary>
        [DataMember(IsRequired = false, Name = "fullCrawlerPosition")]
        public string FolderCrawlerPosition { get; set; }
        /// <summary>
        /// List of changed objects collected from the delta crawler.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "This is a data object and we want to be able to assign all members directly.")]
        [DataMember(IsRequired = false, Name = "changedObjects")]
        public List<ObjVer> ChangedObjects { get; set; }
        /// <summary>
        /// List of removed objects.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "This is a data object and we want to be able to assign all members directly.")]
        [DataMember(IsRequired = false, Name = "removedObjects")]
        public List<ObjID> RemovedObjects { get; set; }
        /// <summary>
        /// Previously used to track the time of the crawling, now replaced by<see cref="CrawlingStartedUtc"/>.
        /// Kept for backwards compatibility.
        /// </summary>
        [DataMember(IsRequired = false, Name = "previousCrawlingStartedUtc")]
        public DateTime? PreviousCrawlingStartedUtc { get; set; }
        /// <summary>
        /// Previously used to track the time of the "new object" crawling, now replaced by<see cref="CrawlingStartedUtc"/>.
        /// Kept for backwards compatibility.
        /// </summary>
        [DataMember(IsRequired = false, Name = "previousNewObjectCheckStartedUtc")]
        public DateTime? PreviousNewObjectCheckStartedUtc { get; set; }
        /// <summary>
        /// The time when the crawling operation is completed. Null if the crawling operation is
        /// still in progress.
        /// <para>Use this as the basis for accurate server-side timestamp to track what has
        /// changed between index operations.</para>
        /// </summary>
        [DataMember(IsRequired = false, Name = "crawlingCompletedUtc")]
        public DateTime? CrawlingCompletedUtc { get; set; }

        private DateTime crawlingStartedUtc = Constants.ZeroFileTimeUtc;

        /// <summary>
        /// The time when the crawling operation was started.
        /// <para>Use this as the basis for low- to mid-accuracy server-side timestamp to track what has
        /// changed between index operations.</para>
        /// </summary>
        [DataMember(IsRequired = false, Name = "crawlingStartedUtc")]
        public DateTime CrawlingStartedUtc { get => crawlingStartedUtc; set => crawlingStartedUtc = value; }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="type">The type of crawler.</param>
        /// <param name="deltaCrawlerPosition">The position of the delta crawler.</param>
        /// <param name="folderCrawlerPosition">The position of the full crawler.</param>
        /// <param name="changedObjects">The changed objects.</param>
        /// <param name="removedObjects">The removed objects.</param>
        /// <param name="crawlingStartedUtc">The time when the crawling process was started. ZeroFileTimeUtc indicates unknown time.</param>
        /// <param name="previousCrawlingStartedUtc">The previous time when the crawling process was started.</param>
        /// <param name="previousNewObjectCheckStartedUtc">The previous time when the new object check was started.</param>
        /// <param name="crawlingCompletedUtc">The time when the crawling process was completed.</param>
        public RepositoryCrawlerPosition(CrawlerType type, string deltaCrawlerPosition, string folderCrawlerPosition, List<ObjVer> changedObjects, List<ObjID> removedObjects, DateTime crawlingStartedUtc, DateTime? previousCrawlingStartedUtc, DateTime? previousNewObjectCheckStartedUtc, DateTime? crawlingCompletedUtc)
        {
            Type = type;
            DeltaCrawlerPosition = deltaCrawlerPosition;
            FolderCrawlerPosition = folderCrawlerPosition;
            ChangedObjects = changedObjects;
            RemovedObjects = removedObjects;
            CrawlingStartedUtc = crawlingStartedUtc;
            PreviousCrawlingStartedUtc = previousCrawlingStartedUtc;
            PreviousNewObjectCheckStartedUtc = previousNewObjectCheckStartedUtc;
            CrawlingCompletedUtc = crawlingCompletedUtc;
        }

        /// <inheritdoc />
        [OnDeserialized]
        protected void OnDeserialized(StreamingContext context)
        {
            if (CrawlingStartedUtc < Constants.ZeroFileTimeUtc)
            {
                // Times earlier than the zero file time are not valid file times.
                CrawlingStartedUtc = Constants.ZeroFileTimeUtc;
            }
        }

        /// <summary>
        /// Type of crawler.
        /// </summary>
        public enum CrawlerType
        {
            /// <summary>
            /// The full crawler.
            /// </summary>
            [EnumMember(Value = "fullCrawler")]
            FullCrawler,
            /// <summary>
            /// The delta crawler.
            /// </summary>
            [EnumMember(Value = "delta")]
            Delta,
        }
    }
}
