/*
 * Turns batches of found or removed repository objects into one indexing result per file, and only
 * the last result of a batch carries the batch's logical timestamp. Both conversion methods expand
 * each object through GetAsFileInfoForFix with an ignored timestamp, then write afterBatch onto
 * the final result's file. Found objects pass through the error collector before they are
 * expanded. Removed objects are fetched again from the host by their original IDs, and each file
 * is mapped back to the call result it came from. GetObjId reads the ID from the file's
 * object-level info.
 */
using System.Collections.Generic;
using System.Linq;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Indexing results for the file data.
    /// </summary>
    public class FileDataIndexingResult
        : IndexingResult
    {
        /// <summary>
        /// The file.
        /// </summary>
        public FileInfoForFIX File { get; set; }
    }

    /// <summary>
    /// Indexer that sends file data.
    /// </summary>
    public class FileDataIndexer
        : IndexerBase<FileDataIndexingResult, FileDataIndexingParameters>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="externalRepository">The name of the external repository.</param>
        /// <param name="partition">The partition of the external repository.</param>
        /// <param name="options">Options for this instance.</param>
        /// <param name="crawler">The crawler.</param>
        /// <param name="host">The host.</param>
        public FileDataIndexer(string externalRepository, IndexerPartition partition, IndexerOptions options, RepositoryCrawler crawler, RepositoryConnectorHost host)
            : base(IndexerIdentity.ForPartition(externalRepository, partition, IndexedDataType.FileData), options, crawler, host)
        {
        }


        /// <inheritdoc />
        protected override List<FileDataIndexingResult> ConvertToIndexerResults(IReadOnlyList<ObjectVersionIdentity> foundObjects, IReadOnlyList<ObjectVersionData> data, LogicalTimestamp afterBatch, FileDataIndexingParameters customParameters, IndexingErrors errorCollector, ErrorHelper.OnError onError)
        {
            // Object info is always requested, while ACLs are requested only when the options
            // enable them; null options give false.
            var requestFlags = new ObjectDataRequestFlags()
            {
                ObjectInfoRequested = true,
                AclRequested = RepositoryIndexerOptionsCbn?.IndexAccessControlLists ?? false
            };

            // Ignored is used here, because we only want the logical version for the item that we return last
            var ignoredTimestamp = LogicalTimestamp.Ignored();
            var returnedResults = new List<FileDataIndexingResult>();
            // Conversion runs only on the items that the error collector yields back from the
            // fetched object data.
            foreach (var item in errorCollector.CollectAndFilterErrors(GetObjectDataForConversion(foundObjects, data, requestFlags, onError)))
            {
                // All files expanded from one object share this identity.
                var objectIdentity = item.Response.Result.Identity;
                // One object can add zero, one or several results, one per file returned, and
                // IncludeAllFileIds is passed through to decide which file IDs are produced.
                returnedResults.AddRange(
                    item.GetAsFileInfoForFix(false, ignoredTimestamp, customParameters.IncludeAllFileIds)
                        .Select(
                            (file) => new FileDataIndexingResult()
                            {
                                ObjectIdentity = objectIdentity,
                                File = file,
                            }
                        )
                    );
            }

            // With an empty batch no result exists to carry afterBatch, so the empty list is
            // returned unchanged.
            if (returnedResults.Count > 0)
            {
                // Every earlier result keeps the ignored timestamp, so only the final entry marks
                // the point the whole batch reaches.
                returnedResults.Last().File.LogicalVersion = afterBatch;
            }

            return returnedResults;
        }

        /// <inheritdoc />
        protected override List<FileDataIndexingResult> ConvertToRemovedIndexerResults(
            IReadOnlyList<ConnectorCallResult> removedObjects, 
            LogicalTimestamp afterBatch, 
            FileDataIndexingParameters customParameters,
            IndexingErrors errorCollector)
        {
            // Keyed by object ID under ObjID.EqualityComparer; two removed entries with equal IDs
            // make ToDictionary throw ArgumentException.
            var removedObjectsById = removedObjects.ToDictionary(key => key.OriginalObjVer, ObjID.EqualityComparer);
            // Removed objects are looked up from the host under the background call context, and
            // this lookup is the only source of their file data.
            var vaultObjects = Host.SearchForObjectsById(CallContext.Background.CallInformation, removedObjects.Select(ro => ro.OriginalObjVer));
            var ignoredTimestamp = LogicalTimestamp.Ignored(); // Only last needed
            var results = new List<FileDataIndexingResult>();
            // Each file's ObjFileVersion.ObjId must be a key in removedObjectsById, otherwise the
            // indexer throws KeyNotFoundException.
            results.AddRange(
                vaultObjects
                .SelectMany((r) => r.GetAsFileInfoForFix(true, ignoredTimestamp, customParameters.IncludeAllFileIds).ToList())
                .Select(
                    (file) => new FileDataIndexingResult()
                    {
                        ObjectIdentity = removedObjectsById[file.ObjFileVersion.ObjId].OriginalObjectVersionIdentity,
                        File = file,
                    }
                )
            );
            // As for found objects, only the last removal result gets afterBatch, and an empty
            // list is returned as is.
            if (results.Count > 0)
            {
                results.Last().File.LogicalVersion = afterBatch;
            }
            return results;
        }

        /// <inheritdoc />
        protected override ObjID GetObjId(FileDataIndexingResult result)
            => result.File.ObjectData.ObjectLevelInfo.ObjID;
    }
}
