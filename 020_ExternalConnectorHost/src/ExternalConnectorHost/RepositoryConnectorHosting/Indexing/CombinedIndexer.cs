/*
 * Turns crawled batches into CombinedIndexingResult lists for an indexer whose identity covers
 * both data types for one partition. Found objects are fetched through GetObjectDataForConversion
 * and filtered by the error collector. Each remaining object becomes an ObjectDataForIX with its
 * info, properties, optional ACL and file ids. Removed objects become entries marked Destroyed. In
 * both paths every result gets an ignored timestamp except the last one, which gets the batch's
 * afterBatch timestamp. Uniqueness checking of a batch is handed to
 * CrawlingResults.EnsureUniqueResults.
 */
using CyviRel.Common.Types;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing;
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// An indexer for combined indexing
    /// </summary>
    public class CombinedIndexer : IndexerBase<CombinedIndexingResult, CombinedIndexingParameters>
    {
        /// <summary>
        /// Creates a new instance of Combined IX indexer
        /// </summary>
        /// <param name="externalRepository"></param>
        /// <param name="partition"></param>
        /// <param name="options"></param>
        /// <param name="crawler"></param>
        /// <param name="host"></param>
        public CombinedIndexer(string externalRepository, IndexerPartition partition, IndexerOptions options, RepositoryCrawler crawler, RepositoryConnectorHost host) 
            : base(IndexerIdentity.ForPartition(externalRepository, partition, IndexedDataType.Both), options, crawler, host)
        {
        }

        /// <inheritdoc />
        protected override List<CombinedIndexingResult> ConvertToIndexerResults(IReadOnlyList<ObjectVersionIdentity> foundObjects, IReadOnlyList<ObjectVersionData> data, LogicalTimestamp afterBatch, CombinedIndexingParameters customParameters, IndexingErrors errorCollector, ErrorHelper.OnError onError)
        {
            // Object info and property values are always requested. The ACL is requested only when
            // RepositoryIndexerOptionsCbn is non-null and its IndexAccessControlLists is true;
            // null options give false.
            ObjectDataRequestFlags options = new ObjectDataRequestFlags()
            {
                ObjectInfoRequested = true,
                PropertyValuesRequested = true,
                AclRequested = RepositoryIndexerOptionsCbn?.IndexAccessControlLists ?? false
            };

            // One ignored timestamp is shared by all metadata objects. It is safe to share because
            // the last result gets a new value assigned rather than a change to this instance.
            var afterObjectTimestamp = LogicalTimestamp.Ignored();

            List<CombinedIndexingResult> results = new List<CombinedIndexingResult>();

            // Iteration runs over the error-filtered output rather than foundObjects directly, so
            // the number of results can be lower than the number of objects found.
            foreach (var item in errorCollector.CollectAndFilterErrors(GetObjectDataForConversion(foundObjects, data, options, onError)))
            {
                var objectMetadata = new ObjectIndexMetadata()
                {
                    LastModifiedForIndexing = item.LastModifiedDateForIndexing,
                    VersionForIX = afterObjectTimestamp
                };

                // UpdatedFiles gets the FileId of every file version in ObjectInfo.Files; an
                // object with no files gets an empty collection.
                var objectData = new ObjectDataForIX()
                {
                    PrimaryId = item.ObjectInfo.ObjectLevelInfo.ObjID,
                    ObjectData = new ObjectVersionExWithProperties(item.ObjectInfo, item.Properties, item.Acl),
                    UpdatedFiles = new FileIdCollection(item.ObjectInfo.Files.Select(f => f.FileVersion.FileId).ToList()),
                    IndexMetadata = objectMetadata,
                    RepositoryPath = item.RepositoryPath,
                };

                var result = new CombinedIndexingResult()
                {
                    ObjectIdentity = item.ObjectInfo.ObjVer.ToIdentity(),
                    Object = objectData
                };

                results.Add(result);
            }

            // The guard is needed because Last() throws on an empty list. With three results, the
            // first two keep the ignored timestamp and only the third carries afterBatch.
            if (results.Count > 0)
            {
                // Set the batch timestamp to the last object
                results.Last().Object.IndexMetadata.VersionForIX = afterBatch;
            }

            return results;
        }

        /// <inheritdoc />
        protected override List<CombinedIndexingResult> ConvertToRemovedIndexerResults(IReadOnlyList<ConnectorCallResult> removedObjects, LogicalTimestamp afterBatch, CombinedIndexingParameters customParameters, IndexingErrors errorCollector)
        {
            // Removed objects follow the same timestamp scheme as found objects: ignored for all
            // but the last.
            var afterObjectTimestamp = LogicalTimestamp.Ignored();

            List<CombinedIndexingResult> results = new List<CombinedIndexingResult>();

            foreach (var item in removedObjects)
            {
                var objectMetadata = new ObjectIndexMetadata()
                {
                    VersionForIX = afterObjectTimestamp
                };

                // Removed entries are keyed by OriginalObjVer and flagged Destroyed. They carry no
                // data, files or last-modified value.
                var objectData = new ObjectDataForIX()
                {
                    PrimaryId = item.OriginalObjVer,
                    Destroyed = true,
                    IndexMetadata = objectMetadata,
                    RepositoryPath = null // Removed objects don't have repository path available
                };

                var result = new CombinedIndexingResult()
                {
                    ObjectIdentity = item.OriginalObjectVersionIdentity,
                    Object = objectData,
                };

                results.Add(result);
            }

            // An empty removal list returns an empty result without touching afterBatch.
            if (results.Count > 0)
            {
                // Set the result timestamp to the last object
                results.Last().Object.IndexMetadata.VersionForIX = afterBatch;
            }

            return results;
        }

        /// <inheritdoc />
        protected override bool VerifyBatch(CrawlingResults results)
        {
            // Create a list of unique objects (using ObjectId.)
            return results.EnsureUniqueResults(RepositoryConnectionId, LoggingOptions, Host);
        }

        /// <inheritdoc />
        protected override ObjID GetObjId(CombinedIndexingResult result)
        {
            // The id used for each result is the PrimaryId set during conversion; for removed
            // objects that is the original ObjVer.
            return result.Object.PrimaryId;
        }
    }
}
