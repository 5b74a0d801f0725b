using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.Json;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
using CyviRel.Extensibility;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.Hosting;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.Common;
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Common configurations for an indexer.
    /// </summary>
    public abstract class IndexerBase<TResultObject, TAdditionalParameters> : IDisposable
        where TResultObject : IndexingResult
        where TAdditionalParameters : IndexerParameterBase<TAdditionalParameters>
	{
        /// <summary>
        /// Identity of this indexer.
        /// </summary>
        private IndexerIdentity identity;

        /// <summary>
        /// Extender host hosting this indexer.
        /// </summary>
        protected RepositoryConnectorHost Host { get; private set; }

        /// <summary>
        /// Indexing options.
        /// </summary>
        private IndexerOptions options;
    
        /// <summary>
        /// Timestamp source for ensuring timestamp uniqueness.
        /// </summary>
        private HighResolutionTimestampSource timestampSource;

        /// <summary>
        /// Lock for the timestamp source making it thread-safe.
        /// </summary>
        private object timestampLock = new object();

        /// <summary>
        /// Cancellation is propagated to the indexer with this token.
        /// </summary>
        private CancellationTokenSource cancelToken = new CancellationTokenSource();

        /// <summary>
        /// Token that represents cancellation of either this indexer or whole host.
        /// </summary>
        private CancellationToken stopToken;

        /// <summary>
        /// Whether external server should be notified of changes in repository objects.
        /// </summary>
        private bool notifyChangesToServer;

        /// <summary>
        /// External repository connector GUID for this indexer's repository's connection.
        /// </summary>
        protected string RepositoryConnectionId => IndexInfo.ExternalRepository;

        /// <summary>
        /// Decoded index identity information.
        /// </summary>
        private CyviRel.Common.Types.IndexInfo IndexInfo => identity.IndexInfo;

        /// <summary>
        /// The partition the indexer is indexing.
        /// </summary>
        private IndexerPartition Partition => identity.Partition;

        /// <summary>
        /// Logging options.
        /// </summary>
        protected LoggingOptions LoggingOptions => options.LoggingOptions.Target;

        /// <summary>
        /// Maximum number of errors reported in one batch, -1 for no limit.
        /// </summary>
        private int ErrorLimitInOneBatch => options.ErrorLimitInOneBatch;

        /// <summary>
        /// Repository crawler to crawl the objects in the external repository.
        /// </summary>
        private IRepositoryCrawler Crawler { get; set; }

        /// <summary>
        /// The task that performs indexing. A single-task queue.
        /// </summary>
        private volatile Task<CrawlingResults> crawlerTask;

        /// <summary>
        /// The indexing request for the crawler task, null if no task.
        /// </summary>
        private IndexingRequest expectedRequest;

        private object quickIndexLock = new object();
        private Dictionary<ObjectIdentity, QuickUpdateCapture> updateQuickly = new Dictionary<ObjectIdentity, QuickUpdateCapture>(ObjectIdentity.EqualityComparer);
        private Dictionary<ObjectIdentity, QuickUpdateCapture> removeQuickly = new Dictionary<ObjectIdentity, QuickUpdateCapture>(ObjectIdentity.EqualityComparer);

        /// <summary>
        /// Task that calculates the display data. A single-task queue.
        /// </summary>
        private volatile Task calculateDisplayDataTask;

        /// <summary>
        /// Task that updates the display data. A single-task queue.
        /// </summary>
        private volatile Task updateDisplayDataTask;

        /// <summary>
        /// Lock for all indexing related state including timestamp of current indexing and crawler position.
        /// Must be controlled before each conditional operation that may depend on current indexing state.
        /// </summary>
        private object indexingLock = new object();

        private static readonly ConversionResults NoResults = new ConversionResults();

        /// <summary>
        /// Constructor with indexing tools.
        /// </summary>
        protected IndexerBase(
            IndexerIdentity identity,
            IndexerOptions options,
            RepositoryCrawler crawler,
            RepositoryConnectorHost host)
        {
            if (crawler == null)
                throw new ArgumentNullException(nameof(crawler));

            Host = host;
            this.identity = identity;
            this.options = options;
            this.timestampSource = new HighResolutionTimestampSource(Host.ApplicationHost);

            this.Crawler = crawler;

            this.stopToken = CancellationTokenSource.CreateLinkedTokenSource(host.StopToken, cancelToken.Token).Token;

            this.notifyChangesToServer = options.ShouldNotifyServerAboutChangesDuringIndexing(IndexInfo.IndexedDataType);

            RepositoryIndexerOptions repositoryIndexerOptions;

            if (options.TryGetRepositoryIndexerOptions(IndexInfo, out repositoryIndexerOptions))
            {
                RepositoryIndexerOptionsCbn = repositoryIndexerOptions;
            }
            else
            {
                RepositoryIndexerOptionsCbn = null;
            }
		}

        public RepositoryIndexerOptions RepositoryIndexerOptionsCbn { get; set; }

        /// <summary>
        /// Checks whether there are more objects to index and at least enough objects for the threshold to reached.
        /// </summary>
        /// <param name="request">Indexing request indicating where previous indexing left off.</param>
        /// <param name="threshold">Minimum number of elements in a batch.</param>
        public virtual uint HasMoreObjects(IndexingRequest request, uint threshold)
        {
            if (!IsTimestampValid(request.LastVersion))
                throw new ArgumentException("Invalid logical timestamp type: " + request.LastVersion?.TimestampType + ".", nameof(request));
            
            TestConnectionAvailability();
            request = AdjustForServerClockSkew(request);

            bool hasMoreObjects = false;

            lock (indexingLock)
            {
                stopToken.ThrowIfCancellationRequested();

                lock (quickIndexLock)
                {
                    var flags = request.ControlFlags;

                    if(hasMoreObjects == false && flags.AcceptModifications && updateQuickly.Count > 0) 
                    {
                        hasMoreObjects = true;
                    }

                    if(hasMoreObjects == false && flags.AcceptDestructions && removeQuickly.Count > 0) 
                    {
                        hasMoreObjects = true;
                    }
                }

                if (!hasMoreObjects && IsCurrentTaskValidNts(request))
                {
                    hasMoreObjects = true;
                }

                if (!hasMoreObjects)
                {
                    var resumeResult = ResumeNts(request);
                    hasMoreObjects = resumeResult.Item1 == ResumeOutcome.Restarted;
                    request = resumeResult.Item2;
                }

                if (!hasMoreObjects && Crawler.GetDataAvailabilityForRequest(request) == IndexerDataAvailability.ReadyForIndexing)
                {
                    hasMoreObjects = true;
                }
            }

            return hasMoreObjects
                ? uint.MaxValue
                : 0;
        }

        /// <summary>
        /// Gets objects found after the MajorID in the request to index or below the maximum amount of results.
        /// </summary>
        /// <param name="request">Indexing request that must contain a new timestamp object in a new state.</param>
        /// <param name="customParameters">Custom parameters that for filtering objects, or nul if none.</param>
        /// <returns>Currently available indexing data and a version token for resuming indexing.</returns>
        public IndexingResults<TResultObject> GetNextBatch(IndexingRequest request, TAdditionalParameters customParameters)
        {
            if (!IsTimestampValid(request.LastVersion))
                throw new ArgumentException("Invalid logical timestamp type: " + request.LastVersion?.TimestampType + ".", nameof(request));

            CrawlingResults results = null;
            bool failedInStateInvalidation = false;
            IndexerDataAvailability newDataAvailability;

            try
            {
                TestConnectionAvailability();

                // Check for clock skew in the server's clock and the crawler's clock
                request = AdjustForServerClockSkew(request);

                // Resume or start indexing. Unlike with single objects, we throw an exception at this point. This is
                // likely fatal and the server will back off with retries and eventually stop this extender.
                request = ResumeIndexing(request, customParameters);
               
                var currentCrawlerTask = crawlerTask;

                if (currentCrawlerTask == null)
                {
                    throw new InvalidOperationException("Crawler state not initialized");
                }

                // Blocks the call until indexing is done.
                // May opt to return early, if there are any fatal enough exceptions in the crawler.
                currentCrawlerTask.Wait(stopToken);

                results = currentCrawlerTask.Result;
                failedInStateInvalidation = true;
            }
            catch (OperationCanceledException)
            {
                // NOP. Handled below.
                results = new CrawlingResults(request.LastVersion) { DataAvailability = IndexerDataAvailability.ReadyForBatchRetry };
            }
            catch (Exception ex)
            {
                Exception logException = new Exception(string.Format(ErrorStrings.ExtRepIndexingFailed, RepositoryConnectionId, Host.GetVaultGuid()), CrossDomainException.Clean(ex is AggregateException ? ex.InnerException : ex));

                if (ErrorHelper.IsLikelyExternallyTransientError(ex))
                {
                    results = new CrawlingResults(request.LastVersion)
                    {
                        DataAvailability = IndexerDataAvailability.ReadyForBatchRetry,
                        Errors = new List<Exception>(new Exception[] { logException })
                    };
                }
                else
                {
                    throw logException;
                }
            }

            // Report any errors that occurred during indexing. Don't report ready for data errors.
            if(options.ShouldReportError(ErrorReportingLevel.Errors))
            {
                var errors = ErrorLimitInOneBatch == -1
                    ? results.Errors
                    : results.Errors.Take(ErrorLimitInOneBatch);

                foreach (var newException in errors)
                {
                    Host.ApplicationHost.ErrorReporter.ReportError(Host.GetConnectionFullNameAndId(RepositoryConnectionId), new ApplicationException(string.Format(ErrorStrings.ExtRepIndexingFailedMsg, RepositoryConnectionId, Host.GetVaultGuid(), newException.Message), newException));
                }
            }

            // Report that too many errors were received and not all of them were reported.
            if (options.ShouldReportError(ErrorReportingLevel.Errors) && !CanReportErrorTs(results.Errors.Count))
                Host.ApplicationHost.ErrorReporter.ReportWarning(Host.GetConnectionFullNameAndId(RepositoryConnectionId), string.Format(ErrorStrings.TooManyErrorsInIndexing, RepositoryConnectionId, Host.GetVaultGuid()));

            newDataAvailability = results.DataAvailability;

            lock (indexingLock)
            {
                IndexingRequest newRequest = new IndexingRequest(request, results.TimestampAfterCrawling);

                // If indexer was cancelled remove the current indexing state.
                if (stopToken.IsCancellationRequested)
                {
                    ResetCrawlerTaskNts();
                    newDataAvailability = IndexerDataAvailability.ReadyForBatchRetry;
                }
                else if (newDataAvailability == IndexerDataAvailability.ReadyForIndexing || newDataAvailability == IndexerDataAvailability.AllDataIndexed)
                {
                    // Indexing went through successfully or completed with the baseline options. Start the next batch.
                    StartNextBatchNts(newRequest, customParameters);
                }
                else if (results.Errors.Any() && !failedInStateInvalidation)
                {
                    // One or more errors occurred during indexing. Start the retry process by cancelling the current batch
                    // keeping the state before the batch. The next batch indexing will be started in the next call to 
                    // GetNextBatch().
                    ResetCrawlerTaskNts();
                }
                else if (newDataAvailability == IndexerDataAvailability.ReadyForBatchRetry && customParameters.ControlFlags.AcceptModifications)
                {
                    // If there are objects that could be indexed by resetting the flags to accept destructions do it in a batch.
                    var controlFlags = new IndexingRequestFlags { AcceptDestructions = true };
                    StartNextBatchNts(newRequest.OverrideControlFlags(controlFlags), customParameters.OverrideControlFlags(controlFlags));
                }
                else if (newDataAvailability == IndexerDataAvailability.ReadyForBatchRetry && customParameters.ControlFlags.AcceptDestructions)
                {
                    // If there are objects that could be indexed by resetting the flags to accept modifications do it in a batch.
                    var controlFlags = new IndexingRequestFlags { AcceptModifications = true };
                    StartNextBatchNts(newRequest.OverrideControlFlags(controlFlags), customParameters.OverrideControlFlags(controlFlags));
                }
                else if (newDataAvailability == IndexerDataAvailability.ReadyForBatchSmallerThanThreshold && customParameters.ControlFlags.AcceptModifications)
                {
                    // If there are objects that could be indexed, by resetting the flags to accept deletions 
                    // and using a state prior to this update get latest versions of deletions.
                    var controlFlags = new IndexingRequestFlags { AcceptDestructions = true };
                    ResetCrawlerTaskNts(newRequest.OverrideControlFlags(controlFlags));
                }
                else
                {
                    // We are currently in failed state and give up indexing. State must be removed and
                    // the server must check again for data availability in a bit by itself.
                    ResetCrawlerTaskNts();
                }
            }

            return new IndexingResults<TResultObject>
            {
                Results = results.Results,
                LastSeenVersion = results.TimestampAfterCrawling,
                DataAvailability = newDataAvailability,
            };
        }

        /// <summary>
        /// Just passes the results to the convert function straight away.
        /// </summary>
        public IndexingResults<TResultObject> ConvertQuickIndexingObjectToIndexingResults(
            IndexingRequest indexingRequest,
            ExternalQuickIndexingObjectCollection quickIndexingObjects,
            TAdditionalParameters customParameters)
        {
            return ConvertQuickIndexingObjectsToIndexingResultsImpl(indexingRequest, quickIndexingObjects, customParameters);
        }

        /// <summary>
        /// Converts quick indexing IDs to a set indexing results.
        /// </summary>
        public IndexingResults<TResultObject> ConvertQuickIndexingFilesToIndexingResults(
            IndexingRequest indexingRequest,
            ExternalQuickIndexingObjectCollection quickIndexingObjects,
            TAdditionalParameters customParameters,
            bool includeFullSetOfFileIDs)
        {
            return ConvertQuickIndexingObjectsToIndexingResultsImpl(indexingRequest, quickIndexingObjects, customParameters);
        }

        public IndexingResults<TResultObject> ConvertQuickIndexingObjectsToCombinedIndexingResults(
            IndexingRequest indexingRequest,
            ExternalQuickIndexingObjectCollection quickIndexingObjects,
            TAdditionalParameters customParameters)
        {
            return ConvertQuickIndexingObjectsToIndexingResultsImpl(indexingRequest, quickIndexingObjects, customParameters);
        }

        /// <summary>
        /// Handles an event with all changed objects.
        /// </summary>
        public void HandleObjectsChangedEvent(ObjectEventArgs args)
        {
            if (options.ReactToChangesInObjects == false) return;

            DateTime captureTime = GetCurrentTimeTs();
            
            bool hasUpdates = false;
            bool hasRemoves = false;

            var listOfQuicklyAdded = new List<ExternalQuickIndexingObject>();
            var listOfQuicklyUpdated = new List<ExternalQuickIndexingObject>();

            lock(quickIndexLock) 
            {
                // Remember the order of the objects:
                // 1. Added
                // 2. Updated
                // 3. Removed
                foreach(var added in args.NewObjects) 
                {
                    TryAddObjectToCollectedList(updateQuickly, added.CurrentObjectVersionIdentity, added, captureTime);
                }

                foreach(var updated in args.UpdatedObjects)
                {
                    TryAddObjectToCollectedList(updateQuickly, updated.CurrentObjectVersionIdentity, updated, captureTime);

                    if(updated.HasIdentityChanged) 
                    {
                        TryAddObjectToCollectedList(removeQuickly, updated.OriginalObjectVersionIdentity, updated, captureTime);
                    }
                }

                foreach(var removed in args.RemovedObjects) 
                {
                    TryAddObjectToCollectedList(removeQuickly, removed.OriginalObjectVersionIdentity, removed, captureTime);
                }

                // In the odd case that a new or updated object has been added to the removed heap delete it from
                // there.
                // In the even odder case that something within the quick updated we have an add/update and a delete
                // of the same (unique) object, but different versions, resolve the discrepancy by taking the "latest".
                foreach(var commonId in removeQuickly.Keys.Intersect(updateQuickly.Keys).ToList()) 
                {
                    var deleteEntry = removeQuickly[commonId];
                    var modEntry = updateQuickly[commonId];

                    if(deleteEntry.Timestamp > modEntry.Timestamp) 
                    {
                        updateQuickly.Remove(commonId);
                    }
                    else 
                    {
                        removeQuickly.Remove(commonId);
                    }
                }

                hasUpdates = updateQuickly.Any();
                hasRemoves = removeQuickly.Any();

                if(CyviRel.Common.FlaggedFeatures.Server.f4063_ExtIndexingInDB)
                {
                    if(hasUpdates || hasRemoves) 
                    {
                        foreach(var added in updateQuickly) 
                        {
                            ExternalQuickIndexingObject newlyItemAdded = new ExternalQuickIndexingObject();
                            newlyItemAdded.ID = added.Value.Capture.CurrentObjVer;
                            newlyItemAdded.Timestamp = added.Value.Timestamp.ToFileTime();

                            listOfQuicklyAdded.Add(newlyItemAdded);
                        }

                        foreach(var removed in removeQuickly)
                        {
                            ExternalQuickIndexingObject newlyItemAdded = new ExternalQuickIndexingObject();

                            if(removed.Value.Capture.CurrentObjVer != null && !removed.Value.Capture.HasIdentityChanged)
                            {
                                newlyItemAdded.ID = removed.Value.Capture.CurrentObjVer;
                            }
                            else
                            {
                                newlyItemAdded.ID = removed.Value.Capture.OriginalObjVer;
                            }
                            
                            newlyItemAdded.Timestamp = removed.Value.Timestamp.ToFileTime();

                            listOfQuicklyUpdated.Add(newlyItemAdded);
                        }

                        removeQuickly.Clear();
                        updateQuickly.Clear();
                    }
                }
            }
            
            if(listOfQuicklyAdded.Count > 0 || listOfQuicklyUpdated.Count > 0) 
            {
                Host.QuickIndexModifications(listOfQuicklyAdded, listOfQuicklyUpdated);
            }

            if(hasUpdates)
                Host.NotifyIndexers(IndexInfo, IndexerEventType.QuickIndexingDataAvailable);
            if(hasRemoves)
                Host.NotifyIndexers(IndexInfo, IndexerEventType.QuickIndexingDataRemoved);
        }

        /// <summary>
        /// Cancels ongoing indexing operations.
        /// </summary>
        public void CancelIndexing()
        {
            cancelToken.Cancel();
        }

        /// <summary>
        /// Gets display data for crawler if there is calculation of the data is in progress.
        /// Call for this function should be cheap by design.
        /// </summary>
        public CrawlerInstanceDisplayData GetCrawlerInstanceDisplayData(CrawlerInstanceId crawlerInstanceId)
        {
            var currentUpdateTask = updateDisplayDataTask;

            if (currentUpdateTask == null)
            {
                updateDisplayDataTask = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        lock (indexingLock)
                        {
                            Crawler.UpdateCrawlerInstanceDisplayData(stopToken);
                        }
                    }
                    finally
                    {
                        updateDisplayDataTask = null;
                    }
                });
                currentUpdateTask = updateDisplayDataTask;
            }

            currentUpdateTask.Wait(500);

            return Crawler.GetCachedCrawlerInstanceDisplayDataTs(crawlerInstanceId, calculateDisplayDataTask != null);
        }

        /// <summary>
        /// Runs a full count of all indexed locations. Can take a while to execute.
        /// </summary>
        public void CalculateCrawlerDisplayData()
        {
            if (calculateDisplayDataTask != null)
                return;
            calculateDisplayDataTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    lock (indexingLock)
                    {
                        Crawler.CalculateCrawlerDisplayData(stopToken);
                    }
                }
                finally
                {
                    calculateDisplayDataTask = null;
                }
            });
        }

        /// <summary>
        /// Requests a position adjustment for the indexer.
        /// </summary>
        public void RequestIndexerPositionAdjustment(PositionAdjustment positionAdjustment)
        {
            lock (indexingLock)
            {
                Crawler.RequestPositionAdjustment(positionAdjustment);
            }
        }

        /// <summary>
        /// Used to verify the batch from implementations of this abstract class.
        /// </summary>
        protected virtual bool VerifyBatch(CrawlingResults results)
        {
            return true;
        }

        /// <summary>
        /// Maps the data based on the identity and version in the first step to the same data in the second step.
        /// Returns the resulting mapped objects.
        /// This function is an 'unofficial' extension that should only be used when access to all data is guaranteed.
        /// </summary>
        protected IEnumerable<MappedObjectInfoAndProperties> GetObjectDataForConversion(
            IReadOnlyList<ObjectVersionIdentity> foundObjects,
            IReadOnlyList<ObjectVersionData> data, 
            ObjectDataRequestFlags requiredPart,
            ErrorHelper.OnError onError)
        {
            ObjectDataRequestFlags extraParts = new ObjectDataRequestFlags();

            // Only the ID of the object can be received. All other parts are the same in both phases.
            // The response won't have any errors if the operation was successful for all objects.
            var mappedDataFound = Host.MapObjectDataFromSingleProvider(
                CallContext.Background, RepositoryConnectionId, data, requiredPart, RequestPartUsage.Indexing, ErrorHelper.OnError.Continue);
            var mappedObjectDataByIdentity = mappedDataFound
                .Where(response => response.Successful || response.Error.Type == ErrorType.NotFound)
                .ToDictionary(response => response.RequestedIdentity, response => response);

            var remaining = foundObjects
                .Where(found => !mappedObjectDataByIdentity.ContainsKey(found))
                .ToList();

            var extraMappedObjectData = Host.GetObjectDataFromSingleProviderIfAvailable(
                CallContext.Background, RepositoryConnectionId, remaining, requiredPart, extraParts, RequestPartUsage.Indexing, onError)
                .ToList();

            return mappedObjectDataByIdentity.Values.Concat(extraMappedObjectData);
        }

        /// <summary>
        /// Resumes indexing and returns the actual request that was accomplished.
        /// This may differ from the request provided e.g. if there are baseline requests and new indexer.
        /// </summary>
        /// <param name="request">Indexing request to resume from.</param>
        /// <param name="customParameters">Custom parameters for indexing, e.g. whether to index only directories.</param>
        private IndexingRequest ResumeIndexing(IndexingRequest request, TAdditionalParameters customParameters)
        {
            IndexingRequest newRequest;

            lock (indexingLock)
            {
                stopToken.ThrowIfCancellationRequested();

                LogicalTimestamp lastVersion = request.LastVersion;

                switch (lastVersion.TimestampType)
                {
                    case LogicalTimestampType.ExternalConnectorExtended:
                        newRequest = StartNts(request);
                        break;
                    case LogicalTimestampType.ExternalConnectorString:
                    case LogicalTimestampType.ExternalConnectorString_Produce_JSON:
                        newRequest = ResumeNts(request).Item2;
                        break;
                    default:
                        throw new ArgumentException("Unkown format " + lastVersion.TimestampType + ".");
                }
                
                // Spin up the indexing task in the case that we have saved the state and are now resuming.
                if (crawlerTask == null)
                {
                    StartNextBatchNts(newRequest, customParameters);
                }                
            }
            
            return newRequest;
        }

        /// <summary>
        /// Result of the resume operation:
        /// Resumed - The previous indexing was resumed from the given position.
        /// CrawlerPositionReset - The position was invalid before since crawler is missing something but is able to resume from a closest known position.
        /// Restarted - Unable to resume, indexing was restarted.
        /// </summary>
        private enum ResumeOutcome { Resumed, CrawlerPositionReset, Restarted }

        /// <summary>
        /// Resumes indexing from the given state if possible. Otherwise starts from the state provided (might be baseline).
        /// </summary>
        /// <param name="request">Indexing state to resume from if possible.</param>
        /// <returns>The outcome and the request to continue from.</returns>
        private Tuple<ResumeOutcome, IndexingRequest> ResumeNts(IndexingRequest request)
        {
            stopToken.ThrowIfCancellationRequested();

            LogicalTimestamp lastVersion = request.LastVersion;

            // Baseline request or not.
            if (lastVersion.IsBaseline(LogicalTimestampType.ExternalConnectorString) == false)
            {
                if (lastVersion.TimestampType == LogicalTimestampType.ExternalConnectorLong)
                    throw new ArgumentException(ErrorStrings.InvalidIndexingRequest, nameof(request));

                // Read and set the state
                if (IsCurrentTaskValidNts(request) == false)
                {
                    IndexingState state = JsonUtilities.FromJson<IndexingState>(lastVersion.GetTimestampAsString());

                    // Check compatibility
                    if (IsCompatible(state))
                    {
                        // We can always attempt to continue a previous run, overriding any previous settings
                        if (ResetCrawlerTaskNts(request))
                            return Tuple.Create(ResumeOutcome.Resumed, request);

                        // Attempt to restart the crawler from the given position. Might not succeed.
                        if (Crawler.MoveToPosition(state.CrawlerPosition))
                            return Tuple.Create(ResumeOutcome.CrawlerPositionReset, request);
                    }

                }
                else
                {
                    // Already on the correct position. Just resume. Can always attempt to continue a previous run, overriding any previous settings.
                    return Tuple.Create(ResumeOutcome.Resumed, request);
                }
            }   
            
            IndexingRequest restarted = StartNts(request);

            return Tuple.Create(ResumeOutcome.Restarted, restarted);
        }
        
        /// <summary>
        /// Starts indexing by Start().
        /// </summary>
        /// <param name="request">Indexing request in a new state (baseline).</param>
        private IndexingRequest StartNts(IndexingRequest request)
        {
            stopToken.ThrowIfCancellationRequested();

            // Move to the first position and get the string representation
            string currentPosition = Crawler.MoveToFirstPosition();

            // Reset the crawler task state
            ResetCrawlerTaskNts();

            // This is used for the next indexing request
            IndexingRequest newRequest = new IndexingRequest(request, GetLogicalTimestampNts(currentPosition));

            return newRequest;
        }

        /// <summary>
        /// Starts the next iteration in the indexer.
        /// </summary>
        /// <param name="request">Current indexing state in time.</param>
        private void StartNextBatchNts(IndexingRequest request, TAdditionalParameters customParameters)
        {
            stopToken.ThrowIfCancellationRequested();

            if (PreviousParameters != null && PreviousParameters.Equals(customParameters) == false)
                throw new ArgumentException(ErrorStrings.IndexerParametersChanged);

            PreviousParameters = customParameters;

            expectedRequest = request;

            uint requestedObjects = customParameters.RequestedObjects;
            crawlerTask = Task.Factory.StartNew(() => CrossDomainExceptionStorage.Local.Capture(() =>
            {
                CrawlingResults results = new CrawlingResults(request.LastVersion) { DataAvailability = IndexerDataAvailability.ReadyForBatchSmallerThanThreshold };


                // First try to get the quickly indexed data.
                CrawlingResults quickUpdateResults = GetResultsFromQuickIndexing(request, customParameters);

                if(quickUpdateResults != null) 
                {
                    results.MergeFrom(quickUpdateResults);
                }

                CrawlingResults resultsFromCrawler = null;
                
                // Try to get new updates of the data.
                if (results.Results.Count < requestedObjects)
                {
                    resultsFromCrawler = GetResultsFromCrawler(request, requestedObjects - (uint)results.Results.Count, customParameters);

                    if(resultsFromCrawler != null) 
                    {
                        results.MergeFrom(resultsFromCrawler);
                    }
                }

                // Verify the batch (set in the implementation).
                if(VerifyBatch(results) == false)
                {
                    TraceFailedBatch(quickUpdateResults, resultsFromCrawler);
                }

                return results;
            }), stopToken);

        }
        
        private CrawlingResults GetResultsFromQuickIndexing(IndexingRequest request, TAdditionalParameters customParameters) 
        {
            int requestedObjects = (int)(customParameters.RequestedObjects > int.MaxValue ? int.MaxValue : customParameters.RequestedObjects);
            LogicalTimestamp lastKnownTimestamp = request.LastVersion;

            QuickUpdateResult updateResults = null;
            QuickUpdateResult deleteResults = null;

            lock (indexingLock)
            {
                lock (quickIndexLock)
                {
                    // The resume has set the crawler state.
                    if (IsCurrentTaskValidNts(request))
                    {
                        if (customParameters.ControlFlags.AcceptModifications)
                        {
                            updateResults = CaptureForQuickIndexingNts(requestedObjects, updateQuickly);

                            if (updateResults != null)
                            {
                                requestedObjects -= updateResults.CapturedObjects.Count;
                                lastKnownTimestamp = updateResults.TimestampAfterCapture;
                            }
                        }

                        if (customParameters.ControlFlags.AcceptDestructions)
                        {
                            deleteResults = CaptureForQuickIndexingNts(requestedObjects, removeQuickly);

                            if (deleteResults != null)
                            {
                                lastKnownTimestamp = deleteResults.TimestampAfterCapture;
                            }
                        }
                    }
                }
            }

            // Object are either captured successfully or failed with some error.
            IndexerDataAvailability newDataAvailability;
            List<TResultObject> results = new List<TResultObject>();
            IndexingErrors errors = new IndexingErrors(ErrorLimitInOneBatch, options.GetErrorReportingLevel());

            try
            {
                if (updateResults != null && updateResults.Any())
                {
                    results.AddRange(ConvertToIndexerResults(
                        Partition.Accept(updateResults.CapturedObjects.Select(r => r.CurrentObjectVersionIdentity)).ToList(),
                        new List<ObjectVersionData>(),
                        updateResults.TimestampAfterCapture,
                        customParameters,
                        errors,
                        ErrorHelper.OnError.Continue));
                }

                // Objects that have been deleted from the database will return pretty garbage
                // so we should use the original object data here.
                if(deleteResults != null && deleteResults.Any()) 
                {
                    results.AddRange(ConvertToRemovedIndexerResults(
                        Partition.Accept(deleteResults.CapturedObjects).ToList(),
                        deleteResults.TimestampAfterCapture,
                        customParameters,
                        errors));
                }

                // If there are results that is what we want. Else the state for the server will be controlled by Crawler.GetDataAvailabilityForRequest.
                // i.e. ReadyForBatchSmallerThanThreshold if modification happened after the file was accepted or AllDataIndexed otherwise.
                if(results.Any()) 
                {
                    newDataAvailability = IndexerDataAvailability.ReadyForIndexing;
                }
                else if (errors.Any()) 
                {
                    newDataAvailability = IndexerDataAvailability.ReadyForBatchRetry;
                }
                else 
                {
                    newDataAvailability = IndexerDataAvailability.ReadyForBatchSmallerThanThreshold;
                }
            }
            catch (OperationCanceledException)
            {
                newDataAvailability = IndexerDataAvailability.ReadyForBatchRetry;
            }
            catch (Exception ex)
            {
                errors.AddError(CrossDomainException.Clean(ex));
                newDataAvailability = IndexerDataAvailability.ReadyForBatchRetry;
            }

            // Create the results object.
            if (results.Any() || errors.Any())
            {
                var dataAvailability = results.Any() ? 
                    IndexerDataAvailability.ReadyForIndexing : 
                    (errors.Any() ? IndexerDataAvailability.ReadyForBatchRetry : newDataAvailability);

                return new CrawlingResults(lastKnownTimestamp)
                {
                    Results = results,
                    Errors = errors.Errors,
                    DataAvailability = dataAvailability
                };
            }
            else
            {
                // If there are neither results nor errors return null and let the crawler try.
                return null;
            }
        }

        private QuickUpdateResult CaptureForQuickIndexingNts(int requestedObjects, Dictionary<ObjectIdentity, QuickUpdateCapture> quickIndexCollection)
        {
            if(quickIndexCollection.Count == 0) return null;
            
            var lastTimestamp = GetLogicalTimestampNts();

            var updates = new List<ConnectorCallResult>();

            foreach(var added in quickIndexCollection.OrderBy(o => o.Value.Timestamp).Take(requestedObjects).ToList())
            {
                quickIndexCollection.Remove(added.Key);
                updates.Add(added.Value.Capture);
            }
            
            var timestampAfterCapture = GetLogicalTimestampNts();
            
            return new QuickUpdateResult
            {
                TimestampAfterCapture = timestampAfterCapture,
                CapturedObjects = updates
            };
        }

        private class QuickUpdateCapture
        {
            public QuickUpdateCapture(ConnectorCallResult capture, DateTime timestamp)
            {
                Capture = capture;
                Timestamp = timestamp;
            }

            public ConnectorCallResult Capture { get; private set; }
            public DateTime Timestamp { get; private set; }
        }

        private class QuickUpdateResult
        {
            public LogicalTimestamp TimestampAfterCapture { get; set; }
            public IReadOnlyList<ConnectorCallResult> CapturedObjects { get; set; }

            public bool Any() => CapturedObjects.Any();
        }

        /// <summary>
        /// Gets new objects found after the identity provided or below the maximum amount of results.
        /// </summary>
        /// <param name="request">Indexing state to start the crawling from</param>
        /// <returns>Null if failed for some reason. Otherwise a result collection. Results may be an empty set.</returns>
        private CrawlingResults GetResultsFromCrawler(IndexingRequest request, uint requestedObjects, TAdditionalParameters customParameters)
        {
            if (requestedObjects > int.MaxValue)
            {
                throw new ArgumentException();
            }

            ConversionResults conversionResults = new ConversionResults();

            var errors = new IndexingErrors(ErrorLimitInOneBatch, options.GetErrorReportingLevel());

            IndexerDataAvailability newDataAvailability;
            LogicalTimestamp lastVersion = request.LastVersion;

            int retryLimit = (int)(ErrorLimitInOneBatch > 0 ? (uint)ErrorLimitInOneBatch * 10u : requestedObjects);
            int failureCount = 0;

            do
            {
                // Break when no new results are found or after an exception.
                newDataAvailability = IndexerDataAvailability.ReadyForBatchSmallerThanThreshold;

                bool isStateValid = false;

                try
                {
                    RepositoryCrawlerResponse response = new RepositoryCrawlerResponse();

                    LogicalTimestamp timestampAfterCrawling = null;
                    bool hasDeltaIteration;

                    // Throw exceptions that occur when indexing data to get indexing results gathered so far. These are returned below
                    // for the server to check and retry later again if applicable.
                    lock (indexingLock)
                    {
                        stopToken.ThrowIfCancellationRequested();

                        // Get a request matching the original one (with increments).
                        if (IsCurrentTaskValidNts(request))
                        {
                            // The valid task can be different than the one originally provided
                            IndexingRequest validRequest = new IndexingRequest(request, lastVersion);

                            // Check whether there is data available in order to optimize the queries.
                            IndexerDataAvailability dataAvailability;
                            bool foundLocally = Crawler.TryGetDataAvailabilityLocallyForRequest(validRequest, out dataAvailability);

                            // The crawler may also do network queries within but we cannot rely on that being the case.
                            if (!foundLocally || dataAvailability == IndexerDataAvailability.ReadyForIndexing)
                            {
                                // Get the results directly from the request, the data availability info and the timestamp.
                                response = Crawler.GetNextBatchForRequest(validRequest, (int)requestedObjects - conversionResults.Results.Count);

                                newDataAvailability = response.MoreDataAvailable;
                            }
                            else
                            {
                                newDataAvailability = dataAvailability;
                            }

                            isStateValid = true;

                            // Get the timestamp to resume to.
                            timestampAfterCrawling = GetLogicalTimestampNts();

                            hasDeltaIteration = Crawler.HasDeltaCrawler();
                        }
                        else
                        {
                            // Different state in crawler than what we are searching for. State has changed. Return the results so far.
                            break;
                        }
                    }

                    conversionResults.Add(ConvertNewAndModifiedObjects(response, timestampAfterCrawling, customParameters, hasDeltaIteration, errors));
                    conversionResults.Add(ConvertRemovedObjects(response, timestampAfterCrawling, customParameters, hasDeltaIteration, errors));

                    lastVersion = timestampAfterCrawling;
                    // Get more results.
                    failureCount = 0;
                }
                catch (OperationCanceledException)
                {
                    newDataAvailability = IndexerDataAvailability.ReadyForBatchRetry;
                }
                catch (Exception exception)
                {
                    if (isStateValid)
                        throw;

                    errors.AddError(CrossDomainException.Clean(exception));
                    newDataAvailability = IndexerDataAvailability.ReadyForBatchRetry;

                    // Do a maximum amount of retries.
                    if (failureCount < retryLimit)
                    {
                        lock (indexingLock)
                        {
                            if (IsCurrentTaskValidNts(request))
                            {
                                IndexingRequest validRequest = new IndexingRequest(request, lastVersion);
                                newDataAvailability = Crawler.GetDataAvailabilityForRequest(validRequest);

                                if (newDataAvailability != IndexerDataAvailability.ReadyForIndexing)
                                {
                                    lastVersion = GetLogicalTimestampNts();
                                }
                            }
                        }
                    }
                    else
                    {
                        Host.ApplicationHost.ErrorReporter.ReportError(Host.GetConnectionFullNameAndId(RepositoryConnectionId), string.Format(ErrorStrings.RetryLimitExceededInIndexing, retryLimit, RepositoryConnectionId, Host.GetVaultGuid()));

                        // Skip over one object that seems to cause the crawler to fail.
                        lock (indexingLock)
                        {
                            if (IsCurrentTaskValidNts(request))
                            {
                                lastVersion = GetLogicalTimestampNts();
                            }
                        }
                    }

                    failureCount++;
                }
            }
            while (conversionResults.Results.Count < requestedObjects && newDataAvailability == IndexerDataAvailability.ReadyForIndexing);

            return new CrawlingResults(lastVersion)
            {
                Results = CollectUniqueResults(conversionResults),
                Errors = errors.Errors,
                DataAvailability = newDataAvailability
            };
        }

        /// <summary>
        /// Collects the unique results from the conversion results and notifies the server
        /// about the modified objects if that is enabled.
        /// </summary>
        private IReadOnlyList<TResultObject> CollectUniqueResults(ConversionResults conversionResults)
        {
            IReadOnlyList<TResultObject> uniqueResults = conversionResults.Results.GetUniqueResults().ToList();
            var hostCapture = Host;
            var stopTokenCapture = stopToken;

            if (notifyChangesToServer && conversionResults.ModifiedObjects.Any() && hostCapture != null)
            {
                stopTokenCapture.ThrowIfCancellationRequested();

                var repositoryConnectionId = RepositoryConnectionId;
                Task.Factory.StartNew(() =>
                {
					hostCapture.NotifyObjectsChangedInRepository(uniqueResults
                        .Select(mo => (mo.ObjectIdentity as ObjectIdentity).ToObjId(options.MappedDeclaration, repositoryConnectionId)).ToList());
				}).ContinueWith((resultingTask) =>
                {
                    if (stopTokenCapture.IsCancellationRequested)
                        return;
                    Host.ApplicationHost.ErrorReporter.ReportError(Host.GetConnectionFullNameAndId(repositoryConnectionId), resultingTask.Exception);
				}, TaskContinuationOptions.OnlyOnFaulted);
            }

            return uniqueResults;
        }

        /// <summary>
        /// Gets the current position of the crawler in a string representation.
        /// </summary>
        private LogicalTimestamp GetLogicalTimestampNts()
        {
            string currentPosition = Crawler.GetCurrentPositionAsString();

            if (currentPosition == null)
                throw new Exception("Crawler position must not be null. External repository: " + RepositoryConnectionId + ".");

            return GetLogicalTimestampNts(currentPosition);
        }

        private LogicalTimestamp GetLogicalTimestampNts(string currentPosition)
        {
            var indexingState = new IndexingState()
            {
                Version = 2,
                CrawlerPosition = currentPosition,
            };

            string timestampState = JsonUtilities.ToJson(indexingState);

            // This timestamp must be increased by the invoking function if timestamps are included in the indexing result.
            return new LogicalTimestamp(new LogicalTimestampString { CreatedAtUtc = GetCurrentTimeTs(), Timestamp = timestampState });
        }

        private TAdditionalParameters PreviousParameters { get; set; }

        /// <summary>
        /// Sets the task to null.
        /// </summary>
        /// <param name="expectedRequest">The request of the next call. Used to see if it is a resume type call i.e. equivalent to currently running task.</param>
        private bool ResetCrawlerTaskNts(IndexingRequest expectedRequest = null)
        {
            crawlerTask = null;
            PreviousParameters = default(TAdditionalParameters);
            var result = false;

            if(this.expectedRequest != null && expectedRequest != null)
            {
                result = this.expectedRequest.LastVersion.Equals(expectedRequest.LastVersion, LogicalTimestamp.TimestampComparison.OmitTimestamp);
            }

            this.expectedRequest = expectedRequest;

            return result;
        }

        private bool IsCurrentTaskValidNts(IndexingRequest request)
        {
            return crawlerTask != null && expectedRequest != null && expectedRequest.Equals(request, LogicalTimestamp.TimestampComparison.OmitTimestamp);
        }
        
        /// <summary>
        /// Checks whether we can report another error based on the setting MaxErrorsInSingleBatch in IndexerOptions class.
        /// </summary>
        private bool CanReportErrorTs(int collectedErrors)
        {
            if (ErrorLimitInOneBatch == -1 || collectedErrors < ErrorLimitInOneBatch)
                return true;
            return false;
        }

        /// <summary>
        /// Gets a new timestamp from the current time. Time used is high resolution and unique in all invokations
        /// to this method.
        /// </summary>
        private DateTime GetCurrentTimeTs()
        {
            lock (timestampLock)
            {
                timestampSource.SleepResolutionTick();
                return timestampSource.GetTimestamp();
            }
        }

        private ConversionResults ConvertNewAndModifiedObjects(RepositoryCrawlerResponse response,
            LogicalTimestamp timestampAfterCrawling, TAdditionalParameters customParameters, bool hasDeltaCrawler, IndexingErrors errorCollector)
        {
            try
            {
                List<TResultObject> modifiedObjects = new List<TResultObject>();

                if(response.NewAndModifiedObjects.Any()) 
                {
                    var onError = hasDeltaCrawler && (int)options.GetErrorReportingLevel() < int.MaxValue
                        ? ErrorHelper.OnError.AlwaysThrow
                        : ErrorHelper.OnError.Continue;

                    var partitionObjectsWithData = Partition.Accept(response.GetUniqueNewAndModifiedObjectsWithData()).ToList();

                    // Get the object data for indexing. If not ready for indexing prevent the timestamp from moving forward
                    // except in the cases when failing (must continue for the server to find out about these objects).
                    // The data availability is still important to keep track of here.
                    var results = ConvertToIndexerResults(
                        partitionObjectsWithData.Select(forPartition => forPartition.Key).ToList(),
                        partitionObjectsWithData.Where(forPartition => null != forPartition.Value).Select(forPartition => forPartition.Value).ToList(),
                        timestampAfterCrawling,
                        customParameters,
                        errorCollector,
                        onError);

                    if (response.Iteration == CrawlerResponse.CrawlerIteration.DeltaIteration)
                        modifiedObjects.AddRange(results);

                    return new ConversionResults(results, modifiedObjects);
                }
                else 
                {
                    return NoResults;
                }
                
            }
            catch (OperationCanceledException)
            {
                // Allow the cancellation exception to propagate up without wrapping it in a conversion exception since it is used to catch cancellation requests.
                throw;
            }
            catch (TimeoutException)
            {
                // Allow the timeout exception to propagate up without wrapping it in a conversion exception since it is used to catch stalled operations in the connection callers.
                throw;
            }
            catch (Exception ex)
            {
                throw new ConvertingIndexingResultsFailedException(ex);
            }
        }

        private ConversionResults ConvertRemovedObjects(RepositoryCrawlerResponse response,
           LogicalTimestamp timestampAfterCrawling, TAdditionalParameters customParameters, bool hasDeltaCrawler, IndexingErrors errorCollector)
        {
            if (response.RemovedObjects.Any())
            {
                var partitionRemovedObjects = Partition.Accept(response.GetRemovedObjectsAsCallResults(options.MappedDeclaration, RepositoryConnectionId)).ToList();

                var results = ConvertToRemovedIndexerResults(
                    partitionRemovedObjects,
                    timestampAfterCrawling, customParameters, errorCollector);

                return new ConversionResults(results, results);
            } else 
            {
                return NoResults;
            }
            
        }

        protected class CrawlingResults
        {
            internal CrawlingResults(LogicalTimestamp timestampAfterCrawling)
            {
                if (timestampAfterCrawling == null) throw new ArgumentNullException();
                Results = new List<TResultObject>();
                Errors = new List<Exception>();
                TimestampAfterCrawling = timestampAfterCrawling;
                DataAvailability = IndexerDataAvailability.Unknown;
            }
            internal IReadOnlyList<TResultObject> Results { get; set; }
            internal IReadOnlyList<Exception> Errors { get; set; }
            internal LogicalTimestamp TimestampAfterCrawling { get; private set; }
            internal IndexerDataAvailability DataAvailability { get; set; }

            // Merge results from other request and return the timestamp from the latest crawling operation.
            internal void MergeFrom(CrawlingResults resultsToMerge)
            {
                if(TimestampAfterCrawling.IsBaseline(LogicalTimestampType.ExternalConnectorString) == false) 
                {
                    if (TimestampAfterCrawling.Value.String.CreatedAtUtc > resultsToMerge.TimestampAfterCrawling.Value.String.CreatedAtUtc)
                    {
                        throw new ArgumentException();
                    }
                }

                // Use the timestamp from the latest crawling.
                List<Exception> errors = new List<Exception>();
                errors.AddRange(Errors);
                errors.AddRange(resultsToMerge.Errors);
                this.Errors = errors;

                this.TimestampAfterCrawling = resultsToMerge.TimestampAfterCrawling;
                this.DataAvailability = resultsToMerge.DataAvailability;

                if (!Results.Any())
                {
                    this.Results = resultsToMerge.Results;
                    return;
                }

                var existing = CreateIndexMapping(resultsToMerge.Results);

                // Add objects that should overwrite the ones in resultsToMerge.
                List<TResultObject> mergedResults = new List<TResultObject>();

                foreach (var obj in this.Results)
                {
                    int index = 0;
                    if (existing.TryGetValue(obj.ObjectIdentity, out index))
                    {
                        if (resultsToMerge.Results[index].ObjectIdentity.SortKey < obj.ObjectIdentity.SortKey)
                        {
                            mergedResults.Add(obj);
                            existing.Remove(obj.ObjectIdentity);
                        }
                    }
                    else
                    {
                        mergedResults.Add(obj);
                    }
                }

                foreach (var obj in resultsToMerge.Results)
                {
                    if (existing.ContainsKey(obj.ObjectIdentity))
                    {
                        mergedResults.Add(obj);
                    }
                }

                this.Results = mergedResults;
            }

            internal void TraceError(LoggingOptions loggingOptions, string connectionId)
            {
                TraceHelper.TraceError(loggingOptions, connectionId, "Timestamp after crawling \"{0}\"", TimestampAfterCrawling);
                TraceHelper.TraceError(loggingOptions, connectionId, "Data availability \"{0}\"", DataAvailability);
                TraceHelper.TraceError(loggingOptions, connectionId, "Results:");
                TraceHelper.Indent();
                TraceHelper.TraceErrors(loggingOptions, connectionId, Results.Select(r => r.ObjectIdentity));
                TraceHelper.Unindent();
                TraceHelper.TraceError(loggingOptions, connectionId, "Errors:");
                TraceHelper.Indent();
                TraceHelper.TraceErrors(loggingOptions, connectionId, Errors);
                TraceHelper.Unindent();
            }

            /// <summary>
            /// Creates a dictionary of indices from the results list. The original list is assumed to be unique.
            /// If duplicate results exist in the provided list the first instance is kept.
            /// </summary>
            /// <param name="forMapping">Instance for which the indices should be mapped.</param>
            private static Dictionary<ObjectIdentity, int> CreateIndexMapping(IReadOnlyList<TResultObject> forMapping)
            {
                Dictionary<ObjectIdentity, int> existing = new Dictionary<ObjectIdentity, int>(ObjectIdentity.EqualityComparer);

                for (int i = 0; i < forMapping.Count; i++)
                {
                    var obj = forMapping[i];
                    if (!existing.ContainsKey(obj.ObjectIdentity))
                    {
                        existing[obj.ObjectIdentity] = i;
                    }
                }

                return existing;
            }

            public bool EnsureUniqueResults(string repositoryConnectionId, LoggingOptions loggingOptions, RepositoryConnectorHost host)
            {
                int originalCount = Results.Count;
                this.Results = IndexingHelper.EnsureUniqueResults(Results, repositoryConnectionId, loggingOptions, host);
                return Results.Count == originalCount;
            }
        }

        /// <summary>
        /// Collects the conversion results and provides separate views to different types of indexing results.
        /// </summary>
        protected class ConversionResults
        {
            private List<TResultObject> results;
            private List<TResultObject> modifiedObjects;

            public IReadOnlyList<TResultObject> Results { get { return results; } }
            public IReadOnlyList<TResultObject> ModifiedObjects { get { return modifiedObjects; } }

            public ConversionResults()
                : this(new List<TResultObject>(), new List<TResultObject>())
            {
            }

            public ConversionResults(List<TResultObject> results, List<TResultObject> modifiedObjects)
            {
                this.results = results;
                this.modifiedObjects = modifiedObjects;
            }

            public void Add(ConversionResults conversionResults)
            {
                results.AddRange(conversionResults.Results);
                modifiedObjects.AddRange(conversionResults.ModifiedObjects);
            }
        }

        /// <summary>
        /// Verify whether the timestamp has relevant data.
        /// </summary>
        private static bool IsTimestampValid(LogicalTimestamp timestamp)
        {
            return timestamp != null &&
                  (timestamp.TimestampType == LogicalTimestampType.ExternalConnectorString ||
                   timestamp.TimestampType == LogicalTimestampType.ExternalConnectorString_Produce_JSON ||
                   timestamp.TimestampType == LogicalTimestampType.ExternalConnectorExtended);
        }

        /// <summary>
        /// Checks whether the state object is compatible with the current extender version
        /// to have a chance of successfully continuing work done by a previous extender version.
        /// </summary>
        /// <returns>true if the state object is compatible with the current version; otherwise false</returns>
        private static bool IsCompatible(IndexingState indexingState)
        {
            if (indexingState.CrawlerPosition == null)
            {
                return false;
            }

            // Currently we are only compatible with the equal version to ourselves.
            if (indexingState.Version != 2)
            {
                return false;
            }

            return true;
        }

        private void TryAddObjectToCollectedList(Dictionary<ObjectIdentity, QuickUpdateCapture> dictionary, ObjectVersionIdentity versionIdentity, ConnectorCallResult newObject, DateTime captureTime)
        {
            QuickUpdateCapture existing = null;

            if (!dictionary.TryGetValue(versionIdentity, out existing))
            {
                dictionary.Add(versionIdentity, new QuickUpdateCapture(newObject, captureTime));
            }
            else
            {
                // Store only the latest version. The latest version is the one with the highest sort key.
                long existingSortKey;

                if(existing.Capture.CurrentObjectVersionIdentity != null) 
                {
                    existingSortKey = existing.Capture.CurrentObjectVersionIdentity.SortKey;
                }
                else 
                {
                    existingSortKey = existing.Capture.OriginalObjectVersionIdentity.SortKey;
                }

                if(versionIdentity.SortKey > existingSortKey) 
                {
                    dictionary[versionIdentity] = new QuickUpdateCapture(newObject, captureTime);
                }
            }
        }

        /// <summary>
        /// Fixes the request if the version token has a suspicious timestamp.
        /// </summary>
        private IndexingRequest AdjustForServerClockSkew(IndexingRequest request)
        {
            LogicalTimestamp lastVersion = request.LastVersion;
            DateTime createdAtUtc;

            switch (lastVersion.TimestampType)
            {
                case LogicalTimestampType.ExternalConnectorString:
                case LogicalTimestampType.ExternalConnectorString_Produce_JSON:
                    createdAtUtc = lastVersion.Value.String.CreatedAtUtc;
                    break;
                default:
                    return request;
            }

            DateTime now = GetCurrentTimeTs();

            // Watch for clock skew between cluster nodes, the timestamp used is later than the current time 
            // and initial indexing will result in infinite loop - respect the guaranteed timestamp only in som cases.
            if (createdAtUtc > now)
            {
                Host.ApplicationHost.ErrorReporter.ReportWarning(Host.GetConnectionFullNameAndId(RepositoryConnectionId), ErrorStrings.ServerClockSkewDetectedInIndexing);

                // Here we allow one minute of timestamp jumps to account for timestamp differences between processing nodes
                // and the database server.
                LogicalTimestamp validTimestamp = new LogicalTimestamp(lastVersion);
                validTimestamp.Value.String.CreatedAtUtc = now.AddMinutes(-1);
                return new IndexingRequest(request, validTimestamp);
            }

            return request;
        }

        /// <summary>
        /// Test whether the repository connection exists in the host at the moment. Exception will be
        /// thrown and forwarded to the server if the connection is not registered.
        /// </summary>
        private void TestConnectionAvailability()
        {
            Host.GetConnection(RepositoryConnectionId);
        }

        private void TraceFailedBatch(CrawlingResults quickUpdateResults, CrawlingResults resultsFromCrawler)
        {
            TraceHelper.TraceError(LoggingOptions, RepositoryConnectionId, "Indexing batch failed verification when indexing in \"{0}\" mode.", IndexInfo.IndexedDataType);
            TraceHelper.Indent();

            if (quickUpdateResults != null)
            {
                TraceHelper.TraceError(LoggingOptions, RepositoryConnectionId, "Results from the quick update in the batch were:");
                TraceHelper.Indent();
                quickUpdateResults.TraceError(LoggingOptions, RepositoryConnectionId);
                TraceHelper.Unindent();
            }

            if (resultsFromCrawler != null)
            {
                TraceHelper.TraceError(LoggingOptions, RepositoryConnectionId, "Results from the crawler in the batch were:");
                TraceHelper.Indent();
                resultsFromCrawler.TraceError(LoggingOptions, RepositoryConnectionId);
                TraceHelper.Unindent();
            }

            TraceHelper.Unindent();
        }

        /// <summary>
        /// Converts quick indexing objects to indexing results.
        /// </summary>
        private IndexingResults<TResultObject> ConvertQuickIndexingObjectsToIndexingResultsImpl(
            IndexingRequest indexingRequest,
            ExternalQuickIndexingObjectCollection quickIndexingObjects,
            TAdditionalParameters customParameters) 
        {
            // If the IDs have been checked for modification/creation then we want to push them to the indexer to index.
            // Otherwise it was most likely because the object was deleted from disk or repository.

            List<TResultObject> indexerResults = null;

            if(indexingRequest.ControlFlags.AcceptModifications) 
            {
                List<ObjVer> idVersionTuples = new List<ObjVer>();

                foreach(var quickObject in quickIndexingObjects) 
                {
                    idVersionTuples.Add(new ObjVer(quickObject.ID, CyviRel.Common.Types.ObjVerVersion.Latest()));
                }
                
                var identities = Host.GetObjectIdentitiesLatestVersions(
                    CallContext.Background,
                    new ObjVerCollection(idVersionTuples)).ToList();
                
                ErrorHelper.OnError onError = ErrorHelper.OnError.Continue;

                var errors = new IndexingErrors(ErrorLimitInOneBatch, options.GetErrorReportingLevel());
                
                indexerResults = ConvertToIndexerResults(
                    identities,
                    new List<ObjectVersionData>(),
                    GetLogicalTimestampNts(),
                    customParameters,
                    errors,
                    onError);
            }
            else if (indexingRequest.ControlFlags.AcceptDestructions)
            {
                var connectorResults = new List<ConnectorCallResult>();
                
                // Most of this data isn't really readable but at least the IDs should be accurate.
                // That's why modified objects cannot be processed in this mode, we've got nothing to work with.
                foreach(var quickObject in quickIndexingObjects) 
                {
                    // The version is unknown.
                    var objIdentity = Latest.ObjectVersionIdentity(quickObject.ID.ToIdentity(false));
                    var objVer = new CyviRel.Common.Types.ObjVer(quickObject.ID, CyviRel.Common.Types.ObjVerVersion.Latest());

                    var connectorResult = new ConnectorCallResult(objVer, objIdentity, objVer, objIdentity, null);

                    connectorResults.Add(connectorResult);
                }
                
                {
                    var errors = new IndexingErrors(ErrorLimitInOneBatch, options.GetErrorReportingLevel());

                    indexerResults = ConvertToRemovedIndexerResults(
                        connectorResults,
                        GetLogicalTimestampNts(),
                        customParameters,
                        errors);
                }
            }
            
            return new IndexingResults<TResultObject>() 
            {
                Results = indexerResults,
                LastSeenVersion = GetLogicalTimestampNts(),
                DataAvailability = IndexerDataAvailability.ReadyForIndexing,
            };
        }

        protected abstract List<TResultObject> ConvertToIndexerResults(IReadOnlyList<ObjectVersionIdentity> foundObjects, IReadOnlyList<ObjectVersionData> data, LogicalTimestamp afterBatch, TAdditionalParameters customParameters, IndexingErrors errorCollector, ErrorHelper.OnError onError);
        protected abstract List<TResultObject> ConvertToRemovedIndexerResults(IReadOnlyList<ConnectorCallResult> removedObjects, LogicalTimestamp afterBatch, TAdditionalParameters customParameters, IndexingErrors errorCollector);
        protected abstract ObjID GetObjId(TResultObject result);

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            disposed = true;

            if (disposing)
            {
                Task<CrawlingResults> currentCrawlerTask;
                lock (indexingLock)
                {
                    if (!cancelToken.IsCancellationRequested)
                    {
                        cancelToken.Cancel();
                    }

                    currentCrawlerTask = crawlerTask;
                    this.crawlerTask = null;
                }

                if (currentCrawlerTask != null)
                {
                    try
                    {
                        currentCrawlerTask.Wait();
                    }
                    catch (Exception)
                    {
                        // NOP
                    }
                }

                cancelToken.Dispose();

                if (Crawler != null)
                {
                    Crawler.Dispose();
                }

                if (currentCrawlerTask != null)
                {
                    currentCrawlerTask.Dispose();
                }
            }

            Crawler = null;
            Host = null;
        }

        private bool disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
