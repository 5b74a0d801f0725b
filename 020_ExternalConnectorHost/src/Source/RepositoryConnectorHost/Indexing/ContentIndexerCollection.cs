namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	using System;
	using System.Collections.Concurrent;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using CyviRel.Common.Types;
	using CyviRel.Extensibility.Applications;
	using CyviRel.Extensibility.ExternalRepositories;
	using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
	using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting;
	using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
	using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler;

	/// <summary>
	/// Maintains a collection of content indexers, organized by index and connection.
	/// Note that this class only refers to the host object.
	/// All cross-Appdomain activation happens within the host object.
	/// </summary>
	internal class ContentIndexerCollection
		: IDisposable
	{
		#region IndexerKey class

		/// <summary>
		/// Identifies an indexer instance in the indexer dictionaries.
		/// </summary>
		private class IndexerKey
			: IEquatable<IndexerKey>
		{
			#region Construction

			public static IndexerKey FromIndexingRequest(CyviRel.Common.Types.IndexingRequest indexingRequest)
			{
				return new IndexerKey(indexingRequest.IndexName,
					indexingRequest.Partition != null ? new IndexerPartition(indexingRequest.Partition) : IndexerPartition.Single,
					indexingRequest.AuxiliaryIndexerId);
			}

			public static IndexerKey CreateForSearchIndexer(IndexName indexName, IndexerPartition partition)
			{
				if (partition == null)
					throw new ArgumentNullException("partition");
				return new IndexerKey(indexName, partition, null);
			}

			public static IndexerKey CreateForAuxiliaryIndexer(string connectionId, string auxiliaryId)
			{
				return new IndexerKey(Common.Types.IndexName.CreateAuxiliary(connectionId), IndexerPartition.Single, auxiliaryId);
			}

			private IndexerKey(IndexName indexName, IndexerPartition partition, string auxiliaryIndexerId)
			{
				if (indexName == null)
					indexName = new CyviRel.Common.Types.IndexName();

				if (auxiliaryIndexerId == null)
					auxiliaryIndexerId = "";

				this.IndexName = indexName;
				this.Partition = partition;
				this.AuxiliaryIndexerId = auxiliaryIndexerId;
			}

			#endregion

			#region Public properties

			public CyviRel.Common.Types.IndexName IndexName
			{
				get;
			}

			public IndexerPartition Partition
			{
				get;
			}

			public string AuxiliaryIndexerId { get; } = "";

			public bool IsBuiltInSearchIndexer
			{
				get
				{
					return string.IsNullOrEmpty(AuxiliaryIndexerId);
				}
			}

			public bool IsAuxiliaryIndexer
			{
				get
				{
					return !string.IsNullOrEmpty(AuxiliaryIndexerId);
				}
			}

			#endregion

			#region Public methods

			/// <summary>
			/// Gets the crawler instance ID for this key.
			/// </summary>
			/// <returns>The <see cref="CrawlerInstanceId"/> of this key.</returns>
			public CrawlerInstanceId ToCrawlerInstanceId()
			{
				var crawlerInstanceId = new CrawlerInstanceId()
				{
					ConnectionId = this.IndexName.RepositoryConnectionId,
					PartitionNumber = this.Partition.PartitionId,
					PartitionCount = this.Partition.PartitionCount,
				};

				if (IsAuxiliaryIndexer)
				{
					crawlerInstanceId.ConsumerFunction = CrawlerConsumerFunction.AuxiliaryMetadataIndex;
					crawlerInstanceId.CustomIndexerId = AuxiliaryIndexerId;
				}
				else
				{
					/*
					 * There are four built-in indexer types:
					 * 1) Search metadata (MIX)
					 * 2) Search files (FIX)
					 * 3) Combined (CIX)
					 * 4) An auxiliary index
					 * This method allows the user to know which one of the four contexts
					 * the crawler is operating within.  It is useful for progress reports.
					 */
					switch (this.IndexName.GetIndexDataType())
					{
						case Common.Types.IndexedDataType.Metadata:
							crawlerInstanceId.ConsumerFunction = CrawlerConsumerFunction.MetadataSearchIndex;
							break;
						case Common.Types.IndexedDataType.FileData:
							crawlerInstanceId.ConsumerFunction = CrawlerConsumerFunction.FileDataSearchIndex;
							break;
						case Common.Types.IndexedDataType.Combined:
							crawlerInstanceId.ConsumerFunction = CrawlerConsumerFunction.CombinedSearchIndex;
							break;
						default:
							break;
					}
				}

				return crawlerInstanceId;
			}

			#endregion

			#region IEquatable<IndexerKey> members

			/// <inheritdoc />
			public override int GetHashCode()
			{
				return (((17 * 23) + this.IndexName.GetHashCode()) * 23 + (this.Partition == null ? 0 : this.Partition.GetHashCode())) * 23 + (AuxiliaryIndexerId == null ? 0 : this.AuxiliaryIndexerId.GetHashCode());
			}

			/// <inheritdoc />
			public override bool Equals(object obj)
			{
				if (this == obj)
					return true;
				var other = obj as IndexerKey;
				return other != null && this.Equals(other);
			}

			/// <inheritdoc />
			public bool Equals(IndexerKey other)
			{
				if (!this.IndexName.Equals(other.IndexName))
					return false;

				var thisHasPartition = this.Partition != null;
				var otherHasPartition = other.Partition != null;
				if (thisHasPartition != otherHasPartition)
					return false;
				if (thisHasPartition && !this.Partition.Equals(other.Partition))
					return false;

				if (!AuxiliaryIndexerId.Equals(other.AuxiliaryIndexerId, StringComparison.InvariantCulture))
					return false;

				return true;
			}

			#endregion
		}

		#endregion

		#region IndexerHandle class

		/// <summary>
		/// Reference counted pointer to <typeparamref name="T"/>.
		/// Can be detached.
		/// </summary>
		/// <typeparam name="T">Type of the referenced object.</typeparam>
		private class IndexerHandle<T>
			where T : class
		{
			public IndexerHandle(T indexer)
			{
				if (indexer == null)
					throw new ArgumentException("indexer");
				this.Lock = new object();
				this.RefCount = 0;
				this.Indexer = indexer;
			}

			private object Lock { get; }

			private int RefCount { get; set; }

			public T Indexer { get; private set; }

			public void AddRef()
			{
				lock (this.Lock)
					this.RefCount++;
			}

			public void RemoveRefAndPulse()
			{
				lock (this.Lock)
				{
					this.RefCount--;
					if (this.RefCount == 0)
						Monitor.PulseAll(this.Lock);
				}
			}

			public T Detach()
			{
				T retVal = null;
				lock (this.Lock)
				{
					while (this.RefCount != 0)
						Monitor.Wait(this.Lock);
					retVal = this.Indexer;
					this.Indexer = null;
				}
				return retVal;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs an indexer collection.
		/// </summary>
		/// <param name="host">Host to attach this collection.</param>
		/// <param name="serverAccess">Server vault access to use.</param>
		public ContentIndexerCollection(RepositoryConnectorHost host, IServerVaultDataAccess serverAccess)
		{
			this.host = host;

			// create dictionaries
			this.MetadataIndexers = new ConcurrentDictionary<IndexerKey, IndexerHandle<MetadataIndexer>>();
			this.FileDataIndexers = new ConcurrentDictionary<IndexerKey, IndexerHandle<FileDataIndexer>>();
			this.CombinedIndexers = new ConcurrentDictionary<IndexerKey, IndexerHandle<CombinedIndexer>>();

		}

		#endregion

		#region Public methods

		/// <summary>
		/// Called when auxiliary indexers should be reconfigured.
		/// </summary>
		/// <param name="indexerSettings">Settings to use.</param>
		public void SetAuxiliaryIndexersForMetadataIx(List<AuxObjectIndexerSettings> indexerSettings)
		{
			if (!indexerSettings.Any() && !this.AuxiliaryMetadataIndexerSettings.Any())
			{
				// both collections empty
				return;
			}

			// otherwise,
			var connectionIds = new HashSet<string>();

			// update and dispose auxiliary indexers that existed
			foreach (var path in this.AuxiliaryMetadataIndexerSettings.SelectMany(p => p.ExternalRepositoryPaths))
				connectionIds.Add(path.Info.ExternalViewID.RepositoryConnectionId);

			// ok, create indexers according to the settings
			this.AuxiliaryMetadataIndexerSettings = indexerSettings;

			foreach (var path in this.AuxiliaryMetadataIndexerSettings.SelectMany(p => p.ExternalRepositoryPaths))
				connectionIds.Add(path.Info.ExternalViewID.RepositoryConnectionId);

			// Apply the logic for each connection path
			foreach (var connectionId in connectionIds)
			{
				var storedConnection = this.host.GetConnection(connectionId, false);
				if (storedConnection != null)
				{
					var repositoryConnection = new RepositoryConnection()
					{
						Id = connectionId,
						Status = this.host.GetConnectionStatus(connectionId).State.ToRepositoryConnectionStatus()
					};

					this.CreateOrUpdateIndexersForConnection(repositoryConnection, storedConnection.ConnectionHandle, storedConnection.ApplicationContext);
					continue;
				}
				else
				{
					this.host.ApplicationHost.ErrorReporter.ReportWarning
					(
						host.GetConnectionFullNameAndId(connectionId),
						string.Format(ErrorStrings.AuxiliaryIndexerCannotFindConnection, connectionId)
					);
				}
			}

		}

		/// <summary>
		/// Returns a collection of indexer configurations that are configured as search indexes.
		/// </summary>
		/// <returns>Each search index as <see cref="RepositoryIndexerOptions"/>.</returns>
		public CyviRel.Common.Types.RepositoryIndexerOptionsCollection GetConfiguredSearchIndexes()
		{
			var indexerOptions = new CyviRel.Common.Types.RepositoryIndexerOptionsCollection();
			lock (this.collectionsEnumerationLock)
			{
				foreach (var mix in this.MetadataIndexers.Where((index) => index.Key.Partition.PartitionId == 0))
				{
					// first partition holds all parameters
					if (mix.Key.IsBuiltInSearchIndexer)
					{
						if (mix.Value.Indexer.RepositoryIndexerOptionsCbn == null)
							throw new ApplicationException("RepositoryIndexerOptions missing");

						indexerOptions.Add(mix.Value.Indexer.RepositoryIndexerOptionsCbn);
					}
				}
				foreach (var fix in this.FileDataIndexers.Where((index) => index.Key.Partition.PartitionId == 0))
				{
					// first partition holds all parameters
					if (fix.Key.IsBuiltInSearchIndexer)
					{
						if (fix.Value.Indexer.RepositoryIndexerOptionsCbn == null)
							throw new ApplicationException("RepositoryIndexerOptions missing");

						indexerOptions.Add(fix.Value.Indexer.RepositoryIndexerOptionsCbn);
					}
				}
				foreach (var fix in this.CombinedIndexers.Where((index) => index.Key.Partition.PartitionId == 0))
				{
					// first partition holds all parameters
					if (fix.Key.IsBuiltInSearchIndexer)
					{
						if (fix.Value.Indexer.RepositoryIndexerOptionsCbn == null)
							throw new ApplicationException("RepositoryIndexerOptions missing");

						indexerOptions.Add(fix.Value.Indexer.RepositoryIndexerOptionsCbn);
					}
				}
			}
			return indexerOptions;
		}

		/// <summary>
		/// Returns all crawlers that run for the given repository connection.
		/// </summary>
		/// <param name="connectionId">ID of the connection.</param>
		/// <returns>Crawlers, empty collection if the index is not configured.</returns>
		public IEnumerable<CrawlerInstanceDisplayData> GetCrawlerInstanceDisplayData(string connectionId)
		{
			var crawlerInstanceDisplayData = new List<CrawlerInstanceDisplayData>();

			lock (this.collectionsEnumerationLock)
			{
				foreach (var indexerItem in this.MetadataIndexers
					.Where((i) => i.Key.IndexName.RepositoryConnectionId == connectionId))
				{
					crawlerInstanceDisplayData.Add(indexerItem.Value.Indexer.GetCrawlerInstanceDisplayData(indexerItem.Key.ToCrawlerInstanceId()));
				}

				foreach (var indexerItem in this.FileDataIndexers
					.Where((i) => i.Key.IndexName.RepositoryConnectionId == connectionId))
				{
					crawlerInstanceDisplayData.Add(indexerItem.Value.Indexer.GetCrawlerInstanceDisplayData(indexerItem.Key.ToCrawlerInstanceId()));
				}

				foreach (var indexerItem in this.CombinedIndexers
					.Where((i) => i.Key.IndexName.RepositoryConnectionId == connectionId))
				{
					crawlerInstanceDisplayData.Add(indexerItem.Value.Indexer.GetCrawlerInstanceDisplayData(indexerItem.Key.ToCrawlerInstanceId()));
				}
			}

			return crawlerInstanceDisplayData;
		}

		/// <summary>
		/// Recalculates the progress.
		/// </summary>
		/// <param name="crawlerInstanceId">Crawler to handle.</param>
		public void CalculateCrawlerInstanceProgress(CrawlerInstanceId crawlerInstanceId)
		{
			lock (this.collectionsEnumerationLock)
			{
				foreach (var indexerItem in this.MetadataIndexers)
				{
					if (crawlerInstanceId.Equals(indexerItem.Key.ToCrawlerInstanceId()))
					{
						indexerItem.Value.Indexer.CalculateCrawlerDisplayData();
					}
				}

				foreach (var indexerItem in this.FileDataIndexers)
				{
					if (crawlerInstanceId.Equals(indexerItem.Key.ToCrawlerInstanceId()))
					{
						indexerItem.Value.Indexer.CalculateCrawlerDisplayData();
					}
				}

				foreach (var indexerItem in this.CombinedIndexers)
				{
					if (crawlerInstanceId.Equals(indexerItem.Key.ToCrawlerInstanceId()))
					{
						indexerItem.Value.Indexer.CalculateCrawlerDisplayData();
					}
				}
			}
		}

		/// <summary>
		/// Moves around the indexer positions.
		/// </summary>
		/// <param name="crawlerInstanceId">Crawler to handle.</param>
		/// <param name="positionAdjustment">New starting position of index in question.</param>
		public void RequestCrawlerInstancePositionAdjustment(CrawlerInstanceId crawlerInstanceId, PositionAdjustment positionAdjustment)
		{
			lock (this.collectionsEnumerationLock)
			{
				foreach (var indexerItem in this.MetadataIndexers)
				{
					if (crawlerInstanceId.Equals(indexerItem.Key.ToCrawlerInstanceId()))
					{
						indexerItem.Value.Indexer.RequestIndexerPositionAdjustment(positionAdjustment);
					}
				}

				foreach (var indexerItem in this.FileDataIndexers)
				{
					if (crawlerInstanceId.Equals(indexerItem.Key.ToCrawlerInstanceId()))
					{
						indexerItem.Value.Indexer.RequestIndexerPositionAdjustment(positionAdjustment);
					}
				}

				foreach (var indexerItem in this.CombinedIndexers)
				{
					if (crawlerInstanceId.Equals(indexerItem.Key.ToCrawlerInstanceId()))
					{
						indexerItem.Value.Indexer.RequestIndexerPositionAdjustment(positionAdjustment);
					}
				}
			}
		}


		/// <summary>
		/// Called when FIX needs to know, if there are more files.
		/// </summary>
		/// <param name="indexingRequest">Indexing request data.</param>
		/// <param name="threshold">Maximum number of files expected.</param>
		/// <returns>0 if there definitely are no more Files that should be indexed for FIX; non-zero, if there might be.</returns>
		public uint HasMoreObjectsForFiledataIx(CyviRel.Common.Types.IndexingRequest indexingRequest, uint threshold)
		{
			uint retVal = 0;
			IndexerHandle<FileDataIndexer> indexer;
			if (this.FileDataIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{
						retVal = indexer.Indexer.HasMoreObjects(indexingRequest, threshold);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
				}
				catch (OperationCanceledException)
				{
					// was canceled.
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(indexingRequest.AuxiliaryIndexerId))
				{
					// warn
					this.host.ApplicationHost.ErrorReporter.ReportWarning
					(
						host.GetConnectionFullNameAndId(indexingRequest.IndexName.GetAsString()),
						ErrorStrings.FileDataIndexerIsUnavailable
					);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Retrieves the next files to FIX.
		/// </summary>
		/// <param name="indexingRequest">The indexingRequest information.</param>
		/// <param name="count">The max number of entries to return.</param>
		/// <param name="includeFullSetOfFileIds">If true, also return the list of file ids.</param>
		/// <returns>An indexing result.</returns>
		public IndexingResults<FileDataIndexingResult> GetNextFilesForFiledataIx(CyviRel.Common.Types.IndexingRequest indexingRequest, uint count, bool includeFullSetOfFileIds)
		{
			// default to the input version to avoid it getting lost
			var receivedInputVersion = indexingRequest.LastVersion;
			IndexingResults<FileDataIndexingResult> results = new IndexingResults<FileDataIndexingResult>()
			{
				LastSeenVersion = receivedInputVersion,
			};

			IndexerHandle<FileDataIndexer> indexer;
			if (this.FileDataIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{

						// build parameters
						FileDataIndexingParameters parameters = new FileDataIndexingParameters()
						{
							RequestedObjects = count,
							ControlFlags = indexingRequest.ControlFlags, // pass along indexing direction
							IncludeAllFileIds = includeFullSetOfFileIds,
						};

						// request indexer to do the hard work
						results = indexer.Indexer.GetNextBatch(indexingRequest, parameters);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				catch (OperationCanceledException)
				{
					// was canceled.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(indexingRequest.AuxiliaryIndexerId))
				{
					// warn
					this.host.ApplicationHost.ErrorReporter.ReportWarning
					(
						host.GetConnectionFullNameAndId(indexingRequest.IndexName.GetAsString()),
						ErrorStrings.FileDataIndexerIsUnavailable
					);
				}
				results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
			}
			return results;
		}

		/// <summary>
		/// Retrieves quick indexing data for MIX.
		/// </summary>
		/// <param name="indexingRequest">The indexingRequest information.</param>
		/// <param name="quickIndexObjects">Quick indexing object information.</param>
		/// <returns>An indexing result.</returns>
		public IndexingResults<MetadataIndexingResult> GetQuickIndexingObjectDataForMix(CyviRel.Common.Types.IndexingRequest indexingRequest, ExternalQuickIndexingObjectCollection quickIndexObjects)
		{
			// default to the input version to avoid it getting lost
			var receivedInputVersion = indexingRequest.LastVersion;
			var results = new IndexingResults<MetadataIndexingResult>()
			{
				LastSeenVersion = receivedInputVersion
			};

			IndexerHandle<MetadataIndexer> indexer;
			if (this.MetadataIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{

						// build parameters
						var parameters = new MetadataIndexingParameters()
						{
							RequestedObjects = (uint)quickIndexObjects.Count,
							ControlFlags = indexingRequest.ControlFlags, // pass along indexing direction
							LastObjectId = quickIndexObjects.Last().ID
						};

						results = indexer.Indexer.ConvertQuickIndexingObjectToIndexingResults(indexingRequest, quickIndexObjects, parameters);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				catch (OperationCanceledException)
				{
					// was canceled.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(indexingRequest.AuxiliaryIndexerId))
				{
					// warn
					this.host.ApplicationHost.ErrorReporter.ReportWarning
					(
						host.GetConnectionFullNameAndId(indexingRequest.IndexName.GetAsString()),
						ErrorStrings.MetadataIndexerIsUnavailable
					);
				}
				results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
			}
			return results;
		}

		/// <summary>
		/// Retrieves the quick indexing files to return for FIX.
		/// </summary>
		/// <param name="indexingRequest">The indexingRequest information.</param>
		/// <param name="quickIndexObjects">Quick indexing object information.</param>
		/// <param name="includeFullSetOfFileIDs">If true, should return the full set of FileIDs of an object.</param>
		/// <returns>An indexing result.</returns>
		public IndexingResults<FileDataIndexingResult> GetQuickIndexingObjectDataForFix(CyviRel.Common.Types.IndexingRequest indexingRequest, ExternalQuickIndexingObjectCollection quickIndexObjects, bool includeFullSetOfFileIDs)
		{
			// default to the input version to avoid it getting lost
			var receivedInputVersion = indexingRequest.LastVersion;
			var results = new IndexingResults<FileDataIndexingResult>()
			{
				LastSeenVersion = receivedInputVersion,
			};

			IndexerHandle<FileDataIndexer> indexer;
			if (this.FileDataIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{

						// build parameters
						var parameters = new FileDataIndexingParameters()
						{
							RequestedObjects = (uint)quickIndexObjects.Count,
							ControlFlags = indexingRequest.ControlFlags, // pass along indexing direction
							IncludeAllFileIds = includeFullSetOfFileIDs
						};

						results = indexer.Indexer.ConvertQuickIndexingFilesToIndexingResults(indexingRequest, quickIndexObjects, parameters, includeFullSetOfFileIDs);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				catch (OperationCanceledException)
				{
					// was canceled.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}

			return results;
		}

		/// <summary>
		/// Retrieves the quick indexing information for CIX.
		/// </summary>
		/// <param name="indexingRequest">The indexingRequest information.</param>
		/// <param name="quickIndexbjects">Quick indexing object information.</param>
		/// <returns>An indexing result.</returns>
		public IndexingResults<CombinedIndexingResult> GetQuickIndexingObjectDataForIx(CyviRel.Common.Types.IndexingRequest indexingRequest, ExternalQuickIndexingObjectCollection quickIndexbjects)
		{
			// default to the input version to avoid it getting lost
			var receivedInputVersion = indexingRequest.LastVersion;
			var results = new IndexingResults<CombinedIndexingResult>()
			{
				LastSeenVersion = receivedInputVersion,
			};

			IndexerHandle<CombinedIndexer> indexer;
			if (this.CombinedIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{

						// build parameters
						CombinedIndexingParameters parameters = new CombinedIndexingParameters()
						{
							RequestedObjects = (uint)quickIndexbjects.Count,
							ControlFlags = indexingRequest.ControlFlags, // pass along indexing direction
						};

						// convert external quick indexing objects to results
						results = indexer.Indexer.ConvertQuickIndexingObjectsToCombinedIndexingResults(indexingRequest, quickIndexbjects, parameters);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				catch (OperationCanceledException)
				{
					// was canceled.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}

			return results;
		}

		/// <summary>
		/// Called when MIX needs to know, if there are more objects.
		/// </summary>
		/// <param name="indexingRequest">Indexing request data.</param>
		/// <param name="lastObjectIdForMix">Highest object ID previously returned during the same index round.</param>
		/// <param name="threshold">Maximum number of objects expected.</param>
		/// <returns>0 if there definitely are no more objects that should be indexed for MIX; non-zero, if there might be.</returns>
		public uint HasMoreObjectsForMetadataIx(CyviRel.Common.Types.IndexingRequest indexingRequest, ObjID lastObjectIdForMix, uint threshold)
		{
			uint retVal = 0U;
			IndexerHandle<MetadataIndexer> indexer;
			if (this.MetadataIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{
						retVal = indexer.Indexer.HasMoreObjects(indexingRequest, threshold);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
				}
				catch (OperationCanceledException)
				{
					// was canceled.
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(indexingRequest.AuxiliaryIndexerId))
				{
					// warn
					this.host.ApplicationHost.ErrorReporter.ReportWarning
					(
						host.GetConnectionFullNameAndId(indexingRequest.IndexName.GetAsString()),
						ErrorStrings.MetadataIndexerIsUnavailable
					);
				}
			}
			return retVal;
		}


		/// <summary>
		/// Retrieves the next objects to MIX.
		/// </summary>
		/// <param name="indexingRequest">The indexingRequest information.</param>
		/// <param name="count">The max number of entries to return.</param>
		/// <param name="lastObjectIdForMetadataIndexing">The object to index last.</param>
		/// <returns>An indexing result.</returns>
		public IndexingResults<MetadataIndexingResult> GetNextObjectsForMetadataIx(CyviRel.Common.Types.IndexingRequest indexingRequest, uint count, ObjID lastObjectIdForMetadataIndexing)
		{
			// default to the input version to avoid it getting lost
			var receivedInputVersion = indexingRequest.LastVersion;
			IndexingResults<MetadataIndexingResult> results = new IndexingResults<MetadataIndexingResult>()
			{
				LastSeenVersion = receivedInputVersion,
			};

			IndexerHandle<MetadataIndexer> indexer;
			if (this.MetadataIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{

						// build parameters
						MetadataIndexingParameters parameters = new MetadataIndexingParameters()
						{
							RequestedObjects = count,
							ControlFlags = indexingRequest.ControlFlags, // pass along indexing direction
							LastObjectId = lastObjectIdForMetadataIndexing,
						};

						// request indexer to do the hard work
						results = indexer.Indexer.GetNextBatch(indexingRequest, parameters);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				catch (OperationCanceledException)
				{
					// was canceled.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}
			else
			{
				if (string.IsNullOrEmpty(indexingRequest.AuxiliaryIndexerId))
				{
					// warn
					this.host.ApplicationHost.ErrorReporter.ReportWarning
					(
						host.GetConnectionFullNameAndId(indexingRequest.IndexName.GetAsString()),
						ErrorStrings.MetadataIndexerIsUnavailable
					);
				}
				results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
			}
			return results;
		}

		/// <summary>
		/// Called when CIX needs to know, if there are more objects.
		/// </summary>
		/// <param name="indexingRequest">Indexing request data.</param>
		/// <param name="lastObjectIdForMix">Highest object ID previously returned during the same index round.</param>
		/// <param name="threshold">Maximum number of objects expected.</param>
		/// <returns>0 if there definitely are no more objects that should be indexed for CIX; non-zero, if there might be.</returns>
		public IndexingHasMoreResult HasMoreObjectsForIx(CyviRel.Common.Types.IndexingRequest indexingRequest, ObjID lastObjectIdForMix, uint threshold)
		{
			IndexingHasMoreResult retVal;
			IndexerHandle<CombinedIndexer> indexer;
			if (this.CombinedIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{
						uint estimate = indexer.Indexer.HasMoreObjects(indexingRequest, threshold);
						if (estimate > 0)
						{
							retVal = IndexingHasMoreResult.CreateAvailable(estimate);
						}
						else
						{
							retVal = IndexingHasMoreResult.CreateExhausted();
						}
					}
					else
					{
						retVal = IndexingHasMoreResult.CreateAborted();
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
					retVal = IndexingHasMoreResult.CreateAborted();
				}
				catch (OperationCanceledException)
				{
					// was canceled.
					retVal = IndexingHasMoreResult.CreateAborted();
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}
			else
			{
				// warn
				this.host.ApplicationHost.ErrorReporter.ReportWarning
				(
					host.GetConnectionFullNameAndId(indexingRequest.IndexName.RepositoryConnectionId),
					ErrorStrings.CombinedIndexerIsUnavailable
				);

				retVal = IndexingHasMoreResult.CreateAborted();
			}
			return retVal;
		}

		/// <summary>
		/// Retrieves the next objects to CIX.
		/// </summary>
		/// <param name="indexingRequest">The indexingRequest information.</param>
		/// <param name="count">The max number of entries to return.</param>
		/// <param name="lastObjectIdForMetadataIndexing">The object to index last.</param>
		/// <returns>An indexing result.</returns>
		public IndexingResults<CombinedIndexingResult> GetNextObjectsForIx(CyviRel.Common.Types.IndexingRequest indexingRequest, uint count, ObjID lastObjectIdForMetadataIndexing)
		{
			// default to the input version to avoid it getting lost
			var receivedInputVersion = indexingRequest.LastVersion;
			IndexingResults<CombinedIndexingResult> results = new IndexingResults<CombinedIndexingResult>()
			{
				LastSeenVersion = receivedInputVersion,
				DataAvailability = IndexerDataAvailability.Aborted
			};

			IndexerHandle<CombinedIndexer> indexer;
			if (this.CombinedIndexers.TryGetValue(IndexerKey.FromIndexingRequest(indexingRequest), out indexer))
			{
				// get reference to the indexer for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{
						// build parameters
						var parameters = new CombinedIndexingParameters()
						{
							RequestedObjects = count,
							ControlFlags = indexingRequest.ControlFlags, // pass along indexing direction
							LastObjectId = lastObjectIdForMetadataIndexing,
						};

						// request indexer to do the hard work
						results = indexer.Indexer.GetNextBatch(indexingRequest, parameters);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				catch (OperationCanceledException)
				{
					// was canceled.
					results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}
			}
			else
			{
				// warn
				this.host.ApplicationHost.ErrorReporter.ReportWarning
				(
					host.GetConnectionFullNameAndId(indexingRequest.IndexName.GetAsString()),
					ErrorStrings.CombinedIndexerIsUnavailable
				);

				results.DataAvailability = IndexerDataAvailability.Aborted; // abort further indexing attempts
			}
			return results;
		}

		/// <summary>
		/// Updates repository indexing options.
		/// </summary>
		/// <param name="connectionIds">Which connections have changed.</param>
		public void NotifyIndexSettingsUpdated(IEnumerable<string> connectionIds)
		{
			foreach (var connectionId in connectionIds)
			{
				// get connection
				if (this.host.TryGetConnection(connectionId, out StoredConnection storedConnection))
				{
					var connection = RepositoryConnection.CreateActive(connectionId,
						AuthenticationHelper.IsBackgroundUserAccessible(connectionId, storedConnection.ConnectionHandle, host.ServerVaultDataAccess));

					// update or create
					this.CreateOrUpdateIndexersForConnection(connection, storedConnection.ConnectionHandle, storedConnection.ApplicationContext);
				}
			}
		}

		/// <summary>
		/// Creates or updates indexers for a repository connection; sets up the index timer if necessary.
		/// </summary>
		/// <remarks>
		/// <para>
		/// <b>Note:</b> host.IndexBackend is used in this method in several places. This is the indexer
		/// backend that is being updated. It's handles are 'Create'd here and 'Dispose'd by Crawler.Dispose()
		/// </para>
		/// </remarks>
		/// <param name="connection">Connection to work with .</param>
		/// <param name="connectionHandle">connection or <code>null</code> if it is <see cref="RepositoryConnectionStatus.Inactive"/>.</param>
		/// <param name="appContextCbn">Application context of the thread.</param>
		public void CreateOrUpdateIndexersForConnection(RepositoryConnection connection, RemoteRef<IRepositoryConnection> connectionHandle, IApplicationContext appContextCbn)
		{
			// we need to block on the following call:
			// it must not be run in parallel with other CreateOrUpdate... calls.
			// e.g. when multiple crawlers are restarted, simultaneous creation of crawlers could
			// cause issues.
			//
			// those counts:
			// -the indexer has just been disposed, but not yet removed from m_indexers -collections
			// -there may be more than one server instance running, and restart messages in connection
			// -continuous crawling
			lock (this.collectionsEnumerationLock)
			{
				// those will be added lately only, after the old ones have been disposed.
				var newMetadataIndexers = new List<Tuple<IndexerKey, IndexerHandle<MetadataIndexer>>>();
				var newFileDataIndexers = new List<Tuple<IndexerKey, IndexerHandle<FileDataIndexer>>>();
				var newCombinedIndexers = new List<Tuple<IndexerKey, IndexerHandle<CombinedIndexer>>>();

				if (connectionHandle != null && connectionHandle.Target.CanOpenSessions)
				{
					// we don't check for Status == RepositoryConnectionStatus.Active, because Login Testing may occur.

					// connection is active; create indexers if needed
					RemoteRef<RepositoryConnectorDeclaration> declarationHandle = connectionHandle.Target.Declaration.Wrap();
					var mappedDeclaration = new MappedRepositoryConnectorDeclaration(declarationHandle);
					RemoteRef<LoggingOptions> logginOptionsHandle = declarationHandle.Target.DebugOptions.LoggingOptions.Wrap();
					SearchIndexOptions searchIndexOptions = declarationHandle.Target.SearchIndexOptions;

					var indexParameters = new List<Tuple<IndexName, IndexerOptions>>();

					var createIndexers = CanCreateIndexers(connection.Id, connectionHandle);

					if (createIndexers)
					{
						// create indexers unless they already exist
						if (CyviRel.ExternalConnectorHost.UnitTestStatus.NotTesting
							&& CyviRel.Common.FlaggedFeatures.Server.SettingsManager
							&& CyviRel.Common.FlaggedFeatures.Server.F5664_IndexerSettings
							&& CyviRel.Common.FlaggedFeatures.Server.us18597_SharedIndexConfiguration)
						{
							var connections = new List<RepositoryConnection>();
							connections.Add(connection);

							IEnumerable<RepositoryIndexerOptions> indexOptionsList = host.ServerVaultDataAccess.GetIndexOptionsForRepositories(connections)
							.Where(o => o.IndexInfo.ExternalRepository == connection.Id);

							foreach (var options in indexOptionsList)
							{
								if (!string.IsNullOrEmpty(options.ConfigurationNameCbn))
								{
									var indexName = new IndexName
									{
										ConfigurationName = options.ConfigurationNameCbn,
										RepositoryConnectionId = options.IndexInfo.ExternalRepository,
									};
									indexParameters.Add(Tuple.Create(indexName, IndexerOptions.CreateForSearchIndexer(options, mappedDeclaration, logginOptionsHandle,
										searchIndexOptions)));
								}
							}
						}
						else
						{
							var indexName = new IndexName { ConfigurationName = null, RepositoryConnectionId = connection.Id };
							var options = IndexerOptions.CreateForSearchIndexer(declarationHandle.Target.SearchIndexOptions.Wrap(), mappedDeclaration,
								logginOptionsHandle);
							indexParameters.Add(Tuple.Create(indexName, options));
						}
					}

					if (createIndexers)
					{
						//Construct the indexers.
						foreach (var indexParameter in indexParameters)
						{
							CreateAndAppendIndexersForIndex(indexParameter.Item1, indexParameter.Item2, connectionHandle, mappedDeclaration, appContextCbn,
								newMetadataIndexers, newFileDataIndexers, newCombinedIndexers);
						}

						foreach (var setting in AuxiliaryMetadataIndexerSettings)
							CreateAuxiliaryMetadataIndexer(appContextCbn, host.ServerVaultDataAccess, connection.Id, setting, connectionHandle, mappedDeclaration, newMetadataIndexers);

					}

				} // Inactive, offline

				UpdateAndDisposeIndexersOfConnection(connection.Id, newMetadataIndexers, newFileDataIndexers, newCombinedIndexers);
			}
		}

		private bool CanCreateIndexers(string connectionId, RemoteRef<IRepositoryConnection> connectionHandle)
		{
			var retVal = true;
			var searchIndexOptions = connectionHandle.Target.Declaration.Wrap().Target.SearchIndexOptions;
			// at least one index enabled?
			if (searchIndexOptions.HasEnabledIndex() || this.AuxiliaryMetadataIndexerSettings.Any())
			{
				// then we need the background user... is it accessible?
				if (!AuthenticationHelper.IsBackgroundUserAccessible(connectionId, connectionHandle, host.ServerVaultDataAccess))
				{
					host.ApplicationHost.ErrorReporter.ReportWarning(host.GetConnectionFullNameAndId(connectionId), ErrorStrings.IndexerUserNotAuthenticatedForEnabledIndex);
					retVal = false;
				}
			}
			else
			{
				retVal = false;
			}

			return retVal;
		}

		/// <summary>
		/// Creates a set of indexers for a search configuration.
		/// </summary>
		/// <param name="indexName">Name of the index.</param>
		/// <param name="indexerOptions">Options for the indexer.</param>
		/// <param name="connectionHandle">Connection to handle.</param>
		/// <param name="mappedDeclaration">Declaration of the connection in question (also takes into account field mappings).</param>
		/// <param name="appContextCbn">Application context.</param>
		/// <param name="mixIndexers">Where to add the new metadata indexers.</param>
		/// <param name="fixIndexers">Where to add the new file data indexers.</param>
		/// <param name="cixIndexers">Where to add the new combined indexers.</param>
		private void CreateAndAppendIndexersForIndex
		(
			IndexName indexName,
			IndexerOptions indexerOptions,
			RemoteRef<IRepositoryConnection> connectionHandle,
			MappedRepositoryConnectorDeclaration mappedDeclaration,
			IApplicationContext appContextCbn,
			List<Tuple<IndexerKey, IndexerHandle<MetadataIndexer>>> mixIndexers,
			List<Tuple<IndexerKey, IndexerHandle<FileDataIndexer>>> fixIndexers,
			List<Tuple<IndexerKey, IndexerHandle<CombinedIndexer>>> cixIndexers
		)
		{
			CyviRel.Extensibility.ExternalRepositories.SearchIndexOptions searchOptions = indexerOptions.GetSearchIndexOptions();

			// metadata index
			if (searchOptions.IsMetadataIndexingEnabled())
			{
				var metadataIndexConfigName = indexName.WithConfiguration(IndexedDataType.Metadata);

				var metaFolderCrawlerOptionsHandle = searchOptions.MetadataIndexingOptions.FolderCrawlerOptions.Wrap();

				// create the crawler
				RepositoryCrawler metadataCrawler = CreateCrawler(connectionHandle, metadataIndexConfigName, metaFolderCrawlerOptionsHandle, mappedDeclaration,
					searchOptions.ErrorReportingLevel, appContextCbn);
				if (metadataCrawler != null)
				{
					var metaIndexerInstance = new MetadataIndexer(metadataIndexConfigName.RepositoryConnectionId, IndexerPartition.Single, indexerOptions,
						metadataCrawler, host);
					mixIndexers.Add(Tuple.Create(IndexerKey.CreateForSearchIndexer(metadataIndexConfigName, IndexerPartition.Single), new IndexerHandle<MetadataIndexer>(metaIndexerInstance)));
				}

			}


			// file data index
			if (searchOptions.IsFileDataIndexingEnabled())
			{
				var fileDataIndexConfigName = indexName.WithConfiguration(IndexedDataType.FileData);

				var fileFolderCrawlerOptionsHandle = searchOptions.FiledataIndexingOptions.FolderCrawlerOptions.Wrap();

				// create the crawler
				RepositoryCrawler fileDataCrawler = CreateCrawler(connectionHandle, fileDataIndexConfigName, fileFolderCrawlerOptionsHandle, mappedDeclaration,
					searchOptions.ErrorReportingLevel, appContextCbn);
				if (fileDataCrawler != null)
				{
					var fileIndexerInstance = new FileDataIndexer(fileDataIndexConfigName.RepositoryConnectionId, IndexerPartition.Single, indexerOptions,
						fileDataCrawler, host);
					fixIndexers.Add(Tuple.Create(IndexerKey.CreateForSearchIndexer(fileDataIndexConfigName, IndexerPartition.Single),
						new IndexerHandle<FileDataIndexer>(fileIndexerInstance)));
				}
			}

			// combined index
			if (searchOptions.IsCombinedIndexingEnabled())
			{
				var combinedIndexConfigName = indexName.WithConfiguration(IndexedDataType.Combined);

				var combFolderCrawlerOptionsHandle = searchOptions.CombinedIndexingOptions.FolderCrawlerOptions.Wrap();

				cixIndexers.AddRange(this.CreateCombinedIndexersForSearch(combinedIndexConfigName, connectionHandle, combFolderCrawlerOptionsHandle, indexerOptions, appContextCbn));
			}

			// don't add auxiliary indexers by default.
		}

		/// <summary>
		/// Creates a set of indexers for an auxiliary configuration.
		/// </summary>
		/// <param name="applicationContext">Application context.</param>
		/// <param name="serverAccess">Server vault access.</param>
		/// <param name="connectionId">Repository connection to use.</param>
		/// <param name="indexerSettings">Settings to use.</param>
		/// <param name="connectionHandle">Connection to handle.</param>
		/// <param name="mappedDeclaration">Declaration of the connection in question (also takes into account field mappings).</param>
		/// <param name="indexers">Where to add the new auxiliary metadata indexers.</param>
		private void CreateAuxiliaryMetadataIndexer
		(
			IApplicationContext applicationContext,
			IServerVaultDataAccess serverAccess,
			string connectionId,
			AuxObjectIndexerSettings indexerSettings,
			RemoteRef<IRepositoryConnection> connectionHandle,
			MappedRepositoryConnectorDeclaration mappedDeclaration,
			List<Tuple<IndexerKey, IndexerHandle<MetadataIndexer>>> indexers
		)
		{
			// resolve the reindexing intervals
			var resyncIntervalForFiles = int.MaxValue;
			var rescanIntervalForFolders = int.MaxValue;
			if (indexerSettings.QuickReindexIntervalInHours < int.MaxValue)
				resyncIntervalForFiles = (int)indexerSettings.QuickReindexIntervalInHours;
			if (indexerSettings.FullReindexIntervalInHours < int.MaxValue)
				rescanIntervalForFolders = (int)indexerSettings.FullReindexIntervalInHours;

			var folderCrawlerOptionsHandle = new RemoteRef<FolderCrawlerOptions>(new AuxiliaryCrawlerOptions(resyncIntervalForFiles, rescanIntervalForFolders, indexerSettings.IndexFolderObjects));

			// auxiliary indexing can end up into error a lot, therefore let's always report errors
			var errorReportingLevel = ErrorReportingLevel.Failure;

			var metaCrawler = CreateCrawler(connectionHandle, IndexName.CreateAuxiliary(connectionId), folderCrawlerOptionsHandle, mappedDeclaration,
				errorReportingLevel, applicationContext);
			if (metaCrawler != null)
			{
				RemoteRef<CyviRel.Extensibility.ExternalRepositories.LoggingOptions> logginOptionsHandle = connectionHandle.Target.Declaration.DebugOptions.LoggingOptions.Wrap();
				var metaIndexerInstance = new MetadataIndexer(connectionId, IndexerPartition.Single, IndexerOptions.CreateForAuxiliaryIndexer(mappedDeclaration, logginOptionsHandle), metaCrawler, host);
				indexers.Add(Tuple.Create(IndexerKey.CreateForAuxiliaryIndexer(connectionId, indexerSettings.IndexerId), new IndexerHandle<MetadataIndexer>(metaIndexerInstance)));
			}
		}

		/// <summary>
		/// Creates the proper number of combined indexers, as configured for the repository.
		/// Registers partition indexers to CIX context, too.
		/// </summary>
		/// <param name="indexName">Index in question.</param>
		/// <param name="connectionHandle">Connection to handle.</param>
		/// <param name="folderCrawlerOptionsHandle">Crawler options.</param>
		/// <param name="options">Options for the indexer.</param>
		/// <param name="appContextCbn">Application context.</param>
		/// <returns>Collection of new combined indexers.</returns>
		private IEnumerable<Tuple<IndexerKey, IndexerHandle<CombinedIndexer>>> CreateCombinedIndexersForSearch(
			IndexName indexName,
			RemoteRef<IRepositoryConnection> connectionHandle,
			RemoteRef<FolderCrawlerOptions> folderCrawlerOptionsHandle,
			IndexerOptions options,
			IApplicationContext appContextCbn
		)
		{
			SearchIndexOptions searchOptions = options.GetSearchIndexOptions();

			// create a number of indexers according to the partition count.
			//
			// this means, that the repository is indexed in parallel,
			// hopefully resulting to a pretty linear performance increase.
			//
			// parallel indexing settings are only available with combined index. (this is also a technical limitation)
			uint partitionCount = searchOptions.CombinedIndexingOptions.ParallelIndexing.ParallelIndexers;
			if (partitionCount == 0)
				partitionCount = 1;
			for (var partitionId = 0U /* Zero-based */; partitionId < partitionCount; partitionId++)
			{

				// Create the crawler
				RepositoryCrawler crawler = CreateCrawler(connectionHandle, indexName, folderCrawlerOptionsHandle, options.MappedDeclaration,
					searchOptions.ErrorReportingLevel, appContextCbn);

				if (crawler != null)
				{
					var partition = new IndexerPartition(partitionId, partitionCount);
					var indexer = new CombinedIndexer(indexName.RepositoryConnectionId, partition, options, crawler, this.host);
					yield return Tuple.Create(IndexerKey.CreateForSearchIndexer(indexName, partition), new IndexerHandle<CombinedIndexer>(indexer));
				}
			}

		}

		/// <summary>
		/// Updates indexers of the connection.
		/// </summary>
		/// <param name="connectionId">ID of the connection to update.</param>
		/// <param name="metadataIndexers">The collection of mix type indexers to update.</param>
		/// <param name="filedataIndexers">The collection of fix type indexers to update.</param>
		/// <param name="combinedIndexers">The collection of cix type indexers to update.</param>
		private void UpdateAndDisposeIndexersOfConnection(
			string connectionId,
			List<Tuple<IndexerKey, IndexerHandle<MetadataIndexer>>> metadataIndexers,
			List<Tuple<IndexerKey, IndexerHandle<FileDataIndexer>>> filedataIndexers,
			List<Tuple<IndexerKey, IndexerHandle<CombinedIndexer>>> combinedIndexers)
		{
			// Remove and get a list of all indexers of this connection
			List<IndexerHandle<MetadataIndexer>> oldMetadataIndexers = RemoveIndexersOfConnection(connectionId, this.MetadataIndexers);
			List<IndexerHandle<FileDataIndexer>> oldFileDataIndexers = RemoveIndexersOfConnection(connectionId, this.FileDataIndexers);
			List<IndexerHandle<CombinedIndexer>> oldCombinedIndexers = RemoveIndexersOfConnection(connectionId, this.CombinedIndexers);

			// add new list of indexers
			AppendIndexersByConnection(connectionId, metadataIndexers, this.MetadataIndexers);
			AppendIndexersByConnection(connectionId, filedataIndexers, this.FileDataIndexers);
			AppendIndexersByConnection(connectionId, combinedIndexers, this.CombinedIndexers);

			var hasNoCrawlers = !AnyNotEmpty(oldMetadataIndexers, oldFileDataIndexers, oldCombinedIndexers);
			var hasCrawlers = AnyNotEmpty(metadataIndexers, filedataIndexers, combinedIndexers);

			if (hasNoCrawlers && hasCrawlers)
			{
				// the connection got its first indexers: start listening to its changes
				host.ConnectionEvents(connectionId).ObjectsChanged += this.RepositoryObjectsChanged;
			}
			else if (!hasNoCrawlers && !hasCrawlers)
			{
				host.ConnectionEvents(connectionId).ObjectsChanged -= this.RepositoryObjectsChanged;
			}

			// We've now put the new indexers in place, so let's dispose and remove the old ones.
			DisposeIndexers<MetadataIndexer, MetadataIndexingResult, MetadataIndexingParameters>(oldMetadataIndexers);
			DisposeIndexers<FileDataIndexer, FileDataIndexingResult, FileDataIndexingParameters>(oldFileDataIndexers);
			DisposeIndexers<CombinedIndexer, CombinedIndexingResult, CombinedIndexingParameters>(oldCombinedIndexers);
		}

		// Named handler to allow unsubscription
		private void RepositoryObjectsChanged(object sender, ObjectEventArgs args)
		{
			HandleObjectsChangedEvent<MetadataIndexer, MetadataIndexingResult, MetadataIndexingParameters>(args, this.MetadataIndexers);
			HandleObjectsChangedEvent<FileDataIndexer, FileDataIndexingResult, FileDataIndexingParameters>(args, this.FileDataIndexers);
			HandleObjectsChangedEvent<CombinedIndexer, CombinedIndexingResult, CombinedIndexingParameters>(args, this.CombinedIndexers);
		}

		/// <summary>
		/// Create crawler.
		/// </summary>
		/// <param name="repositoryConnectionHandle">Connection to handle.</param>
		/// <param name="indexName">Index name to use.</param>
		/// <param name="folderCrawlerOptionsHandle">Options for connection; empty, if there'll be no crawler.</param>
		/// <param name="mappedDeclaration">Declaration of the connection in question (also takes into account field mappings).</param>
		/// <param name="errorReportingLevel">Configuration for error reporting.</param>
		/// <param name="appContext">Application context for the crawler (to keep throttle)</param>
		/// <returns>Connection information for the connection, <see cref="RepositoryCrawler"/> or <c>null</c>.</returns>
		private RepositoryCrawler CreateCrawler(RemoteRef<IRepositoryConnection> repositoryConnectionHandle, IndexName indexName,
			RemoteRef<FolderCrawlerOptions> folderCrawlerOptionsHandle, MappedRepositoryConnectorDeclaration mappedDeclaration,
			ErrorReportingLevel errorReportingLevel,
			IApplicationContext appContext)
		{
			try
			{
				//Check if crawling is allowed
				ICustomCrawling customCrawlingSupported = repositoryConnectionHandle.Target as ICustomCrawling;
				if (customCrawlingSupported != null)
				{
					if (!customCrawlingSupported.IsCrawlingAllowed(indexName.RepositoryConnectionId))
					{
						return null;
					}
				}

				RemoteRef<RepositoryConnectorDeclaration> declarationHandle = repositoryConnectionHandle.Target.Declaration.Wrap();

				// IDeltaCrawler and IFullCrawler are not required.
				IDeltaCrawler deltaCrawler = null;

				// Delta Crawler
				if (customCrawlingSupported != null)
				{
					AuthenticationHelperResult<IDeltaCrawler> authResult;
					try
					{
						authResult = AuthenticationHelper.ForBackgroundUser<IDeltaCrawler>(indexName.RepositoryConnectionId, repositoryConnectionHandle, host, AuthenticationHelper.OnError.Throw,
								userConfiguration => customCrawlingSupported.CreateDeltaCrawler(userConfiguration)
							);
					}
					catch (Exception e)
					{
						throw new ApplicationException(string.Format(ErrorStrings.CreatingDeltaCrawlerFailed, declarationHandle.Target.DisplayName), e);
					}
					deltaCrawler = authResult.Result;
				}

				// Full crawler
				IFullCrawler fullCrawler = null;
				if (customCrawlingSupported != null)
				{
					AuthenticationHelperResult<IFullCrawler> result;
					try
					{
						result = AuthenticationHelper.ForBackgroundUser<IFullCrawler>(indexName.RepositoryConnectionId, repositoryConnectionHandle, host, AuthenticationHelper.OnError.Throw,
							userConfiguration => customCrawlingSupported.CreateFullCrawler(userConfiguration)
						);
					}
					catch (Exception e)
					{
						throw new ApplicationException(string.Format(ErrorStrings.CreatingFullCrawlerFailed, declarationHandle.Target.DisplayName), e);
					}
					fullCrawler = result.Result;
				}

				// get connection name and guid
				ConnectionInfo connInfo = repositoryConnectionHandle.Target.GetConnectionInfo();

				if (fullCrawler == null)
				{
					fullCrawler = new Crawler(indexName.RepositoryConnectionId, connInfo, appContext, this.host, errorReportingLevel, folderCrawlerOptionsHandle);
				}

				RemoteRef<DebugOptionsDeclaration> debugOptionsHandle = declarationHandle.Target.DebugOptions.Wrap();

				//Construct result.
				if (deltaCrawler != null)
				{
					return new RepositoryCrawler(connInfo, mappedDeclaration, indexName.RepositoryConnectionId, deltaCrawler, fullCrawler, folderCrawlerOptionsHandle,
						debugOptionsHandle);
				}
				else
				{
					return new RepositoryCrawler(connInfo, mappedDeclaration, indexName.RepositoryConnectionId, fullCrawler, folderCrawlerOptionsHandle, debugOptionsHandle);
				}

			}
			catch (Exception e)
			{
				this.host.ApplicationHost.ErrorReporter.ReportError
				(
					this.host.GetConnectionFullNameAndId(indexName.RepositoryConnectionId),
					e
				);
			}

			// null signals that the indexer will not run, and that nothing should be done
			return null;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Handles changes to an underlying repository side.
		/// </summary>
		/// <param name="eventArgs">Event args that trigger the change.</param>
		/// <param name="indexers">Indexers to manipulate.</param>
		private static void HandleObjectsChangedEvent<TIndexer, TResultObject, TAdditionalParameters>(ObjectEventArgs eventArgs, ConcurrentDictionary<IndexerKey, IndexerHandle<TIndexer>> indexers)
				where TIndexer : IndexerBase<TResultObject, TAdditionalParameters>
				where TResultObject : IndexingResult
				where TAdditionalParameters : IndexerParameterBase<TAdditionalParameters>
		{
			if (indexers == null)
				return;

			// loop over indexers and notify them
			foreach (var kvp in indexers)
			{
				if (kvp.Key.IndexName.RepositoryConnectionId != eventArgs.ExternalRepositoryName)
					continue; // not for us

				IndexerHandle<TIndexer> indexer = kvp.Value;

				// get reference to the crawler for the duration of activity.
				try
				{
					indexer.AddRef();
					if (indexer.Indexer != null)
					{
						indexer.Indexer.HandleObjectsChangedEvent(eventArgs);
					}
				}
				catch (UnresponsiveConnectionException)
				{
					// could not connect to the underlying connection. the user will get error messages eventually.
				}
				catch (OperationCanceledException)
				{
					// was canceled.
				}
				finally
				{
					indexer.RemoveRefAndPulse();
				}

			}

		}

		/// <summary>
		/// Removes all indexers of a connection.
		/// </summary>
		/// <typeparam name="TIndexer">Type of the indexer in the collection.</typeparam>
		/// <param name="connectionId">ID of the connection.</param>
		/// <param name="indexers">Collection to be modified.</param>
		/// <returns>List of <typeparamref name="TIndexer"/>.</returns>
		private static List<IndexerHandle<TIndexer>> RemoveIndexersOfConnection<TIndexer>
		(
			string connectionId,
			ConcurrentDictionary<IndexerKey, IndexerHandle<TIndexer>> indexers
		)
		   where TIndexer : class
		{
			// Find keys for removal
			var keysToRemove = new List<IndexerKey>();
			foreach (var kvp in indexers)
			{
				if (kvp.Key.IndexName.RepositoryConnectionId == connectionId)
				{
					// matches
					keysToRemove.Add(kvp.Key);
				}
			}

			return RemoveIndexers(keysToRemove, indexers);
		}

		/// <summary>
		/// Removes indexers by keys.
		/// </summary>
		/// <typeparam name="TIndexer">Type of indexer to use.</typeparam>
		/// <param name="indexersToRemove">Key of indexers to remove.</param>
		/// <param name="indexers">Collection of indexers to remove from.</param>
		/// <returns>List of removed indexers.</returns>
		private static List<IndexerHandle<TIndexer>> RemoveIndexers<TIndexer>(List<IndexerKey> indexersToRemove, ConcurrentDictionary<IndexerKey, IndexerHandle<TIndexer>> indexers)
			where TIndexer : class
		{
			// Remove indexers
			var removedIndexers = new List<IndexerHandle<TIndexer>>();
			foreach (var key in indexersToRemove)
			{
				IndexerHandle<TIndexer> indexer = null;
				indexers.TryRemove(key, out indexer);
				removedIndexers.Add(indexer);
			}

			return removedIndexers;

		}

		/// <summary>
		/// Appends assigned indexers.
		/// </summary>
		/// <typeparam name="TIndexer">Type of the indexer to use.</typeparam>
		/// <param name="connectionId">Connection that the indexers belong to.</param>
		/// <param name="newIndexers">New indexers to be appended.</param>
		/// <param name="indexers">Collection into which the indexers are appended to.</param>
		private static void AppendIndexersByConnection<TIndexer>
		(
			string connectionId,
			List<Tuple<IndexerKey, IndexerHandle<TIndexer>>> newIndexers,
			ConcurrentDictionary<IndexerKey, IndexerHandle<TIndexer>> indexers
		) where TIndexer : class
		{

			foreach (var tuple in newIndexers)
			{
				if (!indexers.TryAdd(tuple.Item1, tuple.Item2))
				{
					throw new ApplicationException();
				}
			}
		}

		/// <summary>
		/// Disposes indexers.
		/// </summary>
		/// <typeparam name="TIndexer">Type of the indexer to dispose.</typeparam>
		/// <param name="indexersToDispose">Indexers to dispose</param>
		private static void DisposeIndexers<TIndexer, TResultObject, TAdditionalParameters>(List<IndexerHandle<TIndexer>> indexersToDispose)
			where TIndexer : IndexerBase<TResultObject, TAdditionalParameters>
			where TResultObject : IndexingResult
			where TAdditionalParameters : IndexerParameterBase<TAdditionalParameters>
		{
			// Dispose indexers
			foreach (IndexerHandle<TIndexer> indexer in indexersToDispose)
			{
				DisposeIndexer<TIndexer, TResultObject, TAdditionalParameters>(indexer);
			}
		}

		/// <summary>
		/// Disposes an indexer.
		/// </summary>
		/// <typeparam name="TIndexer">Type of the indexer to dispose.</typeparam>
		/// <param name="indexerToDispose">Indexer to dispose</param>
		private static void DisposeIndexer<TIndexer, TResultObject, TAdditionalParameters>(IndexerHandle<TIndexer> indexerToDispose)
			where TIndexer : IndexerBase<TResultObject, TAdditionalParameters>
			where TResultObject : IndexingResult
			where TAdditionalParameters : IndexerParameterBase<TAdditionalParameters>
		{
			if (indexerToDispose == null)
				return;

			// cancel the operation of an indexer that runs asynchronously
			indexerToDispose.Indexer.CancelIndexing();

			// blocks until no one holds a reference to the indexer
			var toDispose = indexerToDispose.Detach();
			toDispose.Dispose();
		}

		/// <summary>
		/// Checks that any of the collections is non-empty.
		/// </summary>
		/// <param name="collections">Collections to check.</param>
		/// <returns>If any would have elements.</returns>
		private static bool AnyNotEmpty(params System.Collections.IList[] collections)
		{
			foreach (var list in collections)
			{
				if (list.Count > 0)
					return true;
			}

			return false;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				this.disposed = true;
				if (disposing)
				{
					lock (this.collectionsEnumerationLock)
					{
						// generate unique set of connection IDs
						HashSet<IndexerKey> keys = new HashSet<IndexerKey>();
						foreach (var key in this.MetadataIndexers.Keys)
							keys.Add(key);
						foreach (var key in this.FileDataIndexers.Keys)
							keys.Add(key);
						foreach (var key in this.CombinedIndexers.Keys)
							keys.Add(key);
						foreach (var connectionId in keys.Select((k) => k.IndexName.RepositoryConnectionId).Distinct())
						{
							// as there are only 'remove' methods called:
							// dispose the whole thing per connection.
							this.UpdateAndDisposeIndexersOfConnection(connectionId,
								new List<Tuple<IndexerKey, IndexerHandle<MetadataIndexer>>>(),
								new List<Tuple<IndexerKey, IndexerHandle<FileDataIndexer>>>(),
								new List<Tuple<IndexerKey, IndexerHandle<CombinedIndexer>>>());
						}
					}
				}

				this.MetadataIndexers = null;
				this.FileDataIndexers = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		#region Private properties

		/// <summary>
		/// Keys iteration lock
		/// </summary>
		private object collectionsEnumerationLock = new object();

		/// <summary>
		/// List of auxiliary metadata indexer settings.
		/// </summary>
		private List<AuxObjectIndexerSettings> AuxiliaryMetadataIndexerSettings { get; set; } = new List<AuxObjectIndexerSettings>();

		/// <summary>
		/// Metadata indexers (MIX).
		/// </summary>
		private ConcurrentDictionary<IndexerKey, IndexerHandle<MetadataIndexer>> MetadataIndexers { get; set; }

		/// <summary>
		/// File data indexers (FIX).
		/// </summary>
		private ConcurrentDictionary<IndexerKey, IndexerHandle<FileDataIndexer>> FileDataIndexers { get; set; }

		/// <summary>
		/// Combined indexers (CIX).
		/// </summary>
		private ConcurrentDictionary<IndexerKey, IndexerHandle<CombinedIndexer>> CombinedIndexers { get; set; }

		#endregion

		#region Private fields

		/// <summary>
		/// Host component that owns this collection.
		/// </summary>
		private readonly RepositoryConnectorHost host;

		/// <summary>
		/// Flag that indicates if this has been disposed.
		/// </summary>
		private bool disposed = false;

		#endregion
	}
}
