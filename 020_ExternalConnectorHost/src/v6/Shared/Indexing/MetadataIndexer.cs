/*
 * Turns crawled object versions into metadata index entries for one partition of an external
 * repository. The base class supplies the found objects and the removed objects. Each one becomes
 * a result holding object-level info plus exactly one version entry. Removed objects become
 * Destroyed entries filled with empty placeholders. In both lists every result carries an ignored
 * timestamp except the last, which receives the batch timestamp.
 */
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.GroundLink;
using System;
using System.Collections.Generic;
using System.Linq;
using PropertyValue = CyviRel.Common.Types.PropertyValue;
using PropertyValueCollection = CyviRel.Common.Types.PropertyValueCollection;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	public class MetadataIndexer : IndexerBase<MetadataIndexingResult, MetadataIndexingParameters>
	{
		public MetadataIndexer(
			string externalRepository, 
			IndexerPartition partition, 
			IndexerOptions options,
			RepositoryCrawler crawler,
			RepositoryConnectorHost host)
			: base(
				  IndexerIdentity.ForPartition(externalRepository, partition, IndexedDataType.Version), 
				  options,
				  crawler,
				  host)
		{
		}
		
		protected override List<MetadataIndexingResult> ConvertToIndexerResults(
			IReadOnlyList<ObjectVersionIdentity> foundObjects, 
			IReadOnlyList<ObjectVersionData> data,
			LogicalTimestamp afterBatch,
			MetadataIndexingParameters customParameters,
			IndexingErrors errorCollector, 
			ErrorHelper.OnError onError)
		{
			// Access control lists are fetched only when the indexer options exist and enable ACL
			// indexing. Otherwise the results carry an empty list.
			var objectDataRequestFlags = new ObjectDataRequestFlags()
			{
				ObjectInfoRequested = true,
				PropertyValuesRequested = true,
				AclRequested = this.RepositoryIndexerOptionsCbn?.IndexAccessControlLists == true,
			};
			var versionForMix = LogicalTimestamp.Ignored();

			var indexingResults = new List<MetadataIndexingResult>();

			// The fetched data passes through the error collector before conversion, and only what
			// the collector returns is indexed.
			var withIndexingData = errorCollector.CollectAndFilterErrors(
				this.GetObjectDataForConversion(foundObjects, data, objectDataRequestFlags, onError)
			);

			foreach (var object_ in withIndexingData)
			{
				var obj = new ObjIDInfoForMIX()
				{
					ObjID = object_.ObjectInfo.ObjectLevelInfo.ObjID,
					LatestCheckedInVersion = object_.ObjectInfo.Version,
					VersionForMIX = versionForMix,
					ObjectFlags = object_.ObjectInfo.ObjectLevelInfo.ItemFlags,
					LastModifiedForIndexing = object_.LastModifiedDateForIndexing
				};
				var objver = new ObjVerInfoForMIX()
				{
					Acl = object_.Acl ?? new AccessControlList(),
					ExtIdStatus = ExtIdStatus.eiNotSet,
					ExtId = null,
					Files = object_.ObjectInfo.Files,
					ObjVer = new ObjVer(object_.ObjectInfo.ObjectLevelInfo.ObjID, object_.ObjectInfo.Version),
					OriginalObjID = object_.ObjectInfo.ObjectLevelInfo.OriginalObjID,
				};
				var objverData = new ObjVerDataForMIX()
				{
					ObjVerInfoForMIX = objver,
					ObjectData = object_.ObjectInfo,
					PropertyValues = object_.Properties,
					VersionCommnentHistory = new PropertyValue(),
					RepositoryPath = object_.RepositoryPath,
				};

				// Each result holds a single version, the one just crawled.
				var indexedVersions = new List<ObjVerDataForMIX>();
				indexedVersions.Add(objverData);

				var result = new MetadataIndexingResult()
				{
					ObjectIdentity = objver.ObjVer.ToIdentity(),
					Object = obj,
					Versions = indexedVersions
				};

				indexingResults.Add(result);
			}

			// Example: for three objects, the first two keep the ignored timestamp and the third
			// gets afterBatch. An empty batch sets nothing.
			if (indexingResults.Count > 0)
				indexingResults.Last().Object.VersionForMIX = afterBatch;

			return indexingResults;
		}

		protected override List<MetadataIndexingResult> ConvertToRemovedIndexerResults(
			IReadOnlyList<ConnectorCallResult> removedObjects,
			LogicalTimestamp afterBatch,
			MetadataIndexingParameters customParameters,
			IndexingErrors errorCollector)
		{
			var versionForMix = LogicalTimestamp.Ignored();

			var indexingResults = new List<MetadataIndexingResult>();
			
			foreach (var removedObject in removedObjects)
			{
				// Removal entries keep the original ID and identity but mark the object Destroyed.
				// They have a zero last-modified time and an empty version, flags, ACL, files and
				// properties.
				var obj = new ObjIDInfoForMIX()
				{
					ObjID = removedObject.OriginalObjVer,
					Destroyed = true,
					LatestCheckedInVersion = new ObjVerVersion(),
					VersionForMIX = versionForMix,
					ObjectFlags = new ItemFlags(),
					LastModifiedForIndexing = Constants.ZeroFileTimeUtc,
				};
				var objver = new ObjVerInfoForMIX()
				{
					Acl = new AccessControlList(),
					ExtIdStatus = ExtIdStatus.eiNotSet,
					ExtId = null,
					Files = new ObjectFileCollection(),
					ObjVer = new ObjVer(removedObject.OriginalObjVer, ObjVerVersion.Latest()),
					OriginalObjID = new ObjID(),
				};
				var objverData = new ObjVerDataForMIX()
				{
					ObjVerInfoForMIX = objver,
					ObjectData = new ObjectVersionEx(),
					PropertyValues = new PropertyValueCollection(),
					VersionCommnentHistory = new PropertyValue(),
					RepositoryPath = null,
				};

				var indexedVersions = new List<ObjVerDataForMIX>();
				indexedVersions.Add(objverData);

				var result = new MetadataIndexingResult()
				{
					ObjectIdentity = removedObject.OriginalObjectVersionIdentity,
					Object = obj,
					Versions = indexedVersions
				};

				indexingResults.Add(result);
			}

			// The same timestamp rule applies as for found objects: only the final removal result
			// carries afterBatch.
			if (indexingResults.Count > 0)
				indexingResults.Last().Object.VersionForMIX = afterBatch;

			return indexingResults;
		}

		/// <summary>
		/// A batch passes only if EnsureUniqueResults accepts it, checked with this indexer's
		/// connection id, logging options and host.
		/// </summary>
		protected override bool VerifyBatch(IndexerBase<MetadataIndexingResult, MetadataIndexingParameters>.CrawlingResults results)
		{
			return results.EnsureUniqueResults(this.RepositoryConnectionId, this.LoggingOptions, this.Host);
		}

		/// <summary>
		/// The object ID comes from the object-level part of the result.
		/// </summary>
		protected override ObjID GetObjId(MetadataIndexingResult result)
		{
			return result.Object.ObjID;
		}
	}
}
