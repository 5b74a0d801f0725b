/*
 * Decides which external-repository object versions are handed to the search indexer, by sitting
 * between indexing requests and a full crawler plus an optional delta crawler.
 * GetNextBatchForRequest tops up a local cache of new/modified and removed identities from the
 * current crawler when it holds fewer than the batch size, then hands out the kinds the request
 * accepts and empties them. The crawler type, delta position, cached lists and round timestamps
 * can be saved with GetCurrentPosition and restored with MoveToPosition, or with their serialized
 * string forms. Full-scan rounds restart on a timer or by manual request, and the timestamps
 * decide whether a round indexes every object or only recently changed ones. When the full crawler
 * runs out and a delta crawler exists, crawling switches to the delta crawler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Interop = MFilesAPI;
using OSS = CyviRel.Extensibility;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Common.Types;
using CyviRel.Extensibility.Hosting;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.GroundLink;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.Json;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    using Position = StatefulCrawler.Position;

    /// <summary>
    /// This is class that (with help of <see cref="CustomCrawler{T}"/>) manage all the
    /// object versions from external system that should be indexed for search engine.
    /// </summary>
    public sealed class RepositoryCrawler : IRepositoryCrawler, IDisposable
    {
        /// <summary>
        /// Tells that manual (i.e. by user) change of position of this crawler has been requested. This must be considered
        /// in call to <see cref="GetNextBatchForRequest(IndexingRequest, int)"/>.
        /// </summary>
        private volatile PositionAdjustment manualPositionAdjustment = PositionAdjustment.None;

        /// <summary>
        /// Amount of minutes when assuming that the object is new or modified in case resulting from
        /// <see cref="CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.ExtensionMethods.GetLastChangeForIndexing"/>
        /// is available is possible to be inaccurate, i.e. we are checking all the objects that are modified
        /// less than ModifiedCheckGranularityInMinutes since the previous iteration started.
        /// </summary>
        private const int ModifiedCheckGranularityInMinutes = 3;

        /// <summary>
        /// Shared by every instance; when more than this many cached items are of a kind the
        /// request does not accept, TryGetDataAvailabilityLocallyForRequest reports
        /// IndexingMayContinue so the indexer comes back for them. Only
        /// SetCachedResultLimitForTesting changes it.
        /// </summary>
        private static int cachedResultLimit = 2000;

        /// <summary>
        /// FolderCrawler options instance.
        /// </summary>
        private RemoteRef<OSS.ExternalRepositories.FolderCrawlerOptions> folderCrawlerOptionsRef;

        /// <summary>
        /// Debug options instance.
        /// </summary>
        private RemoteRef<OSS.ExternalRepositories.DebugOptionsDeclaration> debugOptionsRef;

        /// <summary>
        /// Chosen by ShouldRestartCrawling and acted on in GetNextBatchFromCrawler.
        /// MoveToFirstPosition clears PreviousNewObjectCheckStartedUtc, so the next full round is
        /// an initial round that indexes everything. ReturnOnlyModifiedObjects keeps it, so the new
        /// round can be a quick change-detection check.
        /// </summary>
        enum RestartBehavior
        {
            NoRestart,
            MoveToFirstPosition,
            ReturnOnlyModifiedObjects,
        }

        #region properties

        /// <summary>
        /// Used with ConnectionId to turn cached identities into ObjVer/ObjId values in
        /// GetCurrentPosition, and passed to ObjectFilter.
        /// </summary>
        private MappedRepositoryConnectorDeclaration Declaration { get; set; }

        private string ConnectionId { get; set; }

        /// <summary>
        /// Selects what CurrentCrawler returns and how positions are read. MoveToPosition and
        /// TrySwitchCrawler (full to delta) change it, and ResetCrawlerPosition sets it back to
        /// FullCrawler.
        /// </summary>
        private RepositoryCrawlerPosition.CrawlerType Type { get; set; }

        /// <summary>
        /// Captured from the delta crawler at reset, before the full scan starts, so the delta
        /// crawler can resume from that point once the scan ends. GetCurrentPosition refreshes it
        /// while Type is Delta.
        /// </summary>
        private Position DeltaCrawlerPosition { get; set; }

        /// <summary>
        /// ZeroFileTimeUtc means no round has started yet. ShouldRestartCrawling then forces
        /// MoveToFirstPosition, and display data reports no start time.
        /// </summary>
        private DateTime CrawlingStartedUtc { get; set; } = Constants.ZeroFileTimeUtc;

        /// <summary>
        /// Start of the previous round. Quick change-detection rounds index only objects changed
        /// after this time, less ModifiedCheckGranularityInMinutes.
        /// </summary>
        private DateTime? PreviousCrawlingStartedUtc { get; set; }

        /// <summary>
        /// Start of the last round that indexed every object. Null makes the next full round an
        /// initial round; once the current start is later than this value plus
        /// NewObjectCheckPeriodInMinutes, the round becomes a reiteration round.
        /// </summary>
        private DateTime? PreviousNewObjectCheckStartedUtc { get; set; }

        /// <summary>
        /// Null while a round is running; set when a batch reports PauseUntilOperationIdle. The
        /// refresh period in ShouldRestartCrawling counts from this time.
        /// </summary>
        public DateTime? CrawlingCompletedUtc { get; set; }

        /// <summary>
        /// Cached identities not yet handed out. While both lists have equal counts, each index in
        /// the data list belongs to the identity at the same index here.
        /// </summary>
        private List<ObjectVersionIdentity> NewAndModifiedObjects { get; set; } = new List<ObjectVersionIdentity>();

        /// <summary>
        /// Cleared as soon as a crawler batch arrives without data. From then on it stays shorter
        /// than the identity list, so later batches append identities only, until both lists are
        /// replaced by empty ones.
        /// </summary>
        private List<ObjectVersionData> NewAndModifiedObjectsData { get; set; } = new List<ObjectVersionData>();

        /// <summary>
        /// Cached removed identities not yet handed out; stored without version and appended
        /// unfiltered.
        /// </summary>
        private List<ObjectIdentity> RemovedObjects { get; set; } = new List<ObjectIdentity>();

        /// <summary>
        /// Iteration state of the cached new/modified objects. Merged with
        /// GetBroaderIterationForCombinedResponse, so CrawlingComplete stays until the cache is
        /// handed out and reset to default.
        /// </summary>
        private CrawlerResponse.CrawlerIteration NewAndModifiedObjectIteration { get; set; }

        /// <summary>
        /// Iteration state of the cached removed objects, merged and reset the same way as the
        /// new/modified one.
        /// </summary>
        private CrawlerResponse.CrawlerIteration RemovedObjectIteration { get; set; }

        /// <summary>
        /// Null when the constructor without a delta crawler was used. Several checks look only at
        /// whether it exists, not at Type.
        /// </summary>
        private DeltaCrawler DeltaCrawler { get; }

        /// <summary>
        /// Set by UpdateCrawlerInstanceDisplayData or CalculateCrawlerDisplayData and returned
        /// unchanged by GetCachedCrawlerInstanceDisplayDataTs.
        /// </summary>
        private FullCrawlerDisplayData CachedFullCrawlerDisplayData { get; set; }
        private DeltaCrawlerDisplayData CachedDeltaCrawlerDisplayData { get; set; }

        /// <summary>
        /// True when either display-data source supports full calculation, as seen at the last
        /// update. It enables the calculation status in display data.
        /// </summary>
        private bool CalculatingCrawlerDisplayDataSupported { get; set; }
        /// <summary>
        /// Set only by CalculateCrawlerDisplayData. A value here turns the non-recalculating status
        /// from Awaiting into UpToDate.
        /// </summary>
        private DateTime? CrawlerDisplayDataLastCalculatedUtc { get; set; }
        private DateTime? CrawlerDisplayDataLastUpdatedUtc { get; set; }

        /// <summary>
        /// When the debug option is on, the hour-based options are used as minutes, which shortens
        /// refresh and new-object-check cycles.
        /// </summary>
        private bool FastRefresh
        {
            get
            {
                if (this.debugOptionsRef == null) return false;
                return this.debugOptionsRef.Target.FastFolderCrawlerRefresh;
            }
        }

        /// <summary>
        /// Minutes from a completed round until a refresh round starts. The default is 23 hours
        /// (1380 minutes); option values of zero or below are ignored. With FastRefresh a setting
        /// of 2 gives 2 minutes instead of 120.
        /// </summary>
        private int RefreshPeriodInMinutes
        {
            get 
            {
                int hours = 23;
                if (this.folderCrawlerOptionsRef != null &&
                    this.folderCrawlerOptionsRef.Target.RefreshPeriodInHours > 0)
                {
                    hours = this.folderCrawlerOptionsRef.Target.RefreshPeriodInHours;
                }
                if (this.FastRefresh)
                {
                    return hours;
                }
                // Hours below int.MaxValue / 60 (35791394) can be multiplied without overflow;
                // larger values are clamped to int.MaxValue minutes.
                if (hours < int.MaxValue / 60)
                {
                    return hours * 60;
                }
                return int.MaxValue;
            }
        }

        /// <summary>
        /// Minimum gap between rounds that index every object. The default is 71 hours, i.e. 4260
        /// minutes; with FastRefresh the hour count is used as minutes.
        /// </summary>
        private int NewObjectCheckPeriodInMinutes
        {
            get
            {
                int hours = 72 - 1;
                if (this.folderCrawlerOptionsRef != null &&
                    this.folderCrawlerOptionsRef.Target.NewObjectCheckPeriodInHours > 0)
                {
                    hours = this.folderCrawlerOptionsRef.Target.NewObjectCheckPeriodInHours;
                }
                if (this.FastRefresh)
                {
                    return hours;
                }
                return hours * 60;
            }
        }

        private FullCrawler FullCrawler { get; }

        private ObjectFilter ObjectFilter { get; }

        /// <summary>
        /// Resolves the active crawler from Type; any other value throws.
        /// </summary>
        private StatefulCrawler CurrentCrawler
        {
            get
            {
                switch (this.Type)
                {
                    case RepositoryCrawlerPosition.CrawlerType.FullCrawler:
                        return this.FullCrawler;
                    case RepositoryCrawlerPosition.CrawlerType.Delta:
                        return this.DeltaCrawler;
                }
                throw new Exception($"Unexpected crawler type: {this.Type}.");
            }
        }

        #endregion

        #region Constructors & Desctructor

        /// <summary>
        /// Chains to the full-crawler constructor and then wraps the delta crawler. Having the
        /// delta crawler turns off timed restarts and the full-scan round logic.
        /// </summary>
        public RepositoryCrawler(
            ConnectionInfo connectionInfo,
            MappedRepositoryConnectorDeclaration declaration,
            string connectionId,
            IDeltaCrawler deltaCrawler,
            IFullCrawler fullCrawler,
            RemoteRef<FolderCrawlerOptions> folderCrawlerOptionsRef,
            RemoteRef<OSS.ExternalRepositories.DebugOptionsDeclaration> debugOptionsRef)
            : this(connectionInfo, declaration, connectionId, fullCrawler, folderCrawlerOptionsRef, debugOptionsRef)
        {
            this.DeltaCrawler = new DeltaCrawler(deltaCrawler);
        }

        /// <summary>
        /// Only fullCrawler is checked. Either option reference may be null, and the period
        /// properties then fall back to their defaults. Until MoveToPosition or a restart runs,
        /// CrawlingStartedUtc is zero, so the first batch on a connector without a delta crawler
        /// starts at the first position.
        /// </summary>
        public RepositoryCrawler(
            OSS.ExternalRepositories.ConnectionInfo connectionInfo,
            MappedRepositoryConnectorDeclaration declaration,
            string connectionId,
            IFullCrawler fullCrawler,
            RemoteRef<FolderCrawlerOptions> folderCrawlerOptionsRef,
            RemoteRef<OSS.ExternalRepositories.DebugOptionsDeclaration> debugOptionsRef)
        {
            if (fullCrawler == null) throw new ArgumentNullException(nameof(fullCrawler));

            this.Declaration = declaration;
            this.ConnectionId = connectionId;

            this.FullCrawler = new FullCrawler(fullCrawler);
            this.folderCrawlerOptionsRef = folderCrawlerOptionsRef;
            this.debugOptionsRef = debugOptionsRef;
            this.ObjectFilter = new ObjectFilter(this.Declaration, connectionInfo);
        }
        #endregion

        /// <summary>
        /// Answers from the cache alone, checking in order: an accepted kind with cached items
        /// gives Available. An unaccepted kind holding more than cachedResultLimit items gives
        /// IndexingMayContinue; e.g. a modifications-only request with nothing modified cached and
        /// 2500 removals cached. If the request refuses modifications and the current crawler
        /// cannot return removals, nothing could ever be delivered, so PauseUntilOperationIdle.
        /// Otherwise it returns false and the caller must ask the crawler.
        /// </summary>
        public bool TryGetDataAvailabilityLocallyForRequest(IndexingRequest request, out IndexerDataAvailability dataAvailability)
        {
            if (request.ControlFlags.AcceptModifications && this.NewAndModifiedObjects.Any())
            {
                dataAvailability = IndexerDataAvailability.Available;
                return true;
            }
            if (request.ControlFlags.AcceptDestructions && this.RemovedObjects.Any())
            {
                dataAvailability = IndexerDataAvailability.Available;
                return true;
            }
            if (!request.ControlFlags.AcceptModifications && this.NewAndModifiedObjects.Count > cachedResultLimit)
            {
                dataAvailability = IndexerDataAvailability.IndexingMayContinue;
                return true;
            }
            if (!request.ControlFlags.AcceptDestructions && this.RemovedObjects.Count > cachedResultLimit)
            {
                dataAvailability = IndexerDataAvailability.IndexingMayContinue;
                return true;
            }
            if (!request.ControlFlags.AcceptModifications && !this.CanReturnRemovedObjects)
            {
                dataAvailability = IndexerDataAvailability.PauseUntilOperationIdle;
                return true;
            }

            dataAvailability = default(IndexerDataAvailability);
            return false;
        }

        /// <summary>
        /// Uses the crawler position stored in the request's LastVersion, not the crawler's own
        /// current position.
        /// </summary>
        public IndexerDataAvailability GetDataAvailabilityForRequest(IndexingRequest request)
        {
            return this.GetDataAvailabilityForRequest(request, this.GetCurrentCrawlerPositionFromRequest(request));
        }

        /// <summary>
        /// Starts with KeepOnGoing, fills from the cache, and works out availability. When the
        /// crawler reports NotAvailable, the call restarts the full scan and returns an empty batch
        /// instead.
        /// </summary>
        public RepositoryCrawlerResponse GetNextBatchForRequest(IndexingRequest request, int preferredBatchSize)
        {
            var resultResponse = new RepositoryCrawlerResponse { Iteration = CrawlerResponse.CrawlerIteration.KeepOnGoing, };

            CrawlerResponse.DataAvailability dataAvailabilityOfFolderCrawler;
            // The crawler is asked only when the accepted cached kinds add up to fewer than the
            // preferred batch size. Kinds the request did not accept are cached anyway for later
            // requests.
            if (!this.HasEnoughDataForRequest(request, preferredBatchSize))
            {
                // We do not have enough data to answer the request so retrieve data from crawler 
                // Note that CrawlerInterface.GetNextBatch may return data of different types, i.e. changes not requested in
                // request parameter. If this is the case we simply store that data as well.

                CrawlerResponse responseFromCrawler = this.GetNextBatchFromCrawler(request, preferredBatchSize);
                this.AppendModificationsFromCrawler(responseFromCrawler);
                // Merging keeps an earlier CrawlingComplete that has not yet been handed out.
                this.NewAndModifiedObjectIteration = this.GetBroaderIterationForCombinedResponse(this.NewAndModifiedObjectIteration, responseFromCrawler.Iteration);

                this.RemovedObjects.AddRange(responseFromCrawler.RemovedObjects);
                this.RemovedObjectIteration = this.GetBroaderIterationForCombinedResponse(this.RemovedObjectIteration, responseFromCrawler.Iteration);

                // The crawler's own availability is kept separately from the cached counts; the
                // cache may still hold data when the crawler has none.
                dataAvailabilityOfFolderCrawler = responseFromCrawler.MoreDataAvailable;
            }
            else
            {
                dataAvailabilityOfFolderCrawler = CrawlerResponse.DataAvailability.Available;
            }

            // NotAvailable starts a fresh round from the first position. Nothing is returned this
            // time, but Available is reported so the indexer asks again.
            if (dataAvailabilityOfFolderCrawler == CrawlerResponse.DataAvailability.NotAvailable)
            {
                this.MoveToFirstPosition();
                dataAvailabilityOfFolderCrawler = CrawlerResponse.DataAvailability.Available;
            }
            else
            {
                // Gathering a batch of data (across all data types) from crawler batches
                this.FillRepositoryCrawlerResponseFromCache(ref resultResponse, request);
            }

            // A default (undecided) value falls back to cache and crawler checks against the
            // crawler's current position, since the request's position may now be stale.
            resultResponse.MoreDataAvailable = dataAvailabilityOfFolderCrawler.ToIndexerDataAvailability();
            if (resultResponse.MoreDataAvailable == default(IndexerDataAvailability))
            {
                resultResponse.MoreDataAvailable = this.GetDataAvailabilityForRequest(request, this.CurrentCrawler.GetCurrentPosition());
            }

            // The round counts as finished only when the final answer is a pause; this stamps the
            // completion and previous-start times.
            if (resultResponse.MoreDataAvailable == IndexerDataAvailability.PauseUntilOperationIdle)
            {
                this.RepositoryCrawlingCompleted();
            }

            return resultResponse;
        }

        /// <summary>
        /// Hands the cached lists of the accepted kinds to the response as they are, and replaces
        /// them with new empty lists. While a SkipForward adjustment is pending, the cached items
        /// are dropped without being returned. The adjustment is only cleared by
        /// ResetCrawlerPosition, so every batch is discarded until then.
        /// </summary>
        private void FillRepositoryCrawlerResponseFromCache(ref RepositoryCrawlerResponse response, IndexingRequest request)
        {
            if (response == null) throw new ArgumentNullException(nameof(response));

            // A reiteration round reports CrawlingComplete on every batch it returns.
            if (this.IsOnFullScanCrawlingAndReiterationRound())
            {
                response.Iteration = CrawlerResponse.CrawlerIteration.CrawlingComplete;
            }

            if (request.ControlFlags.AcceptModifications)
            {
                // If the response already says CrawlingComplete it stays so; otherwise it takes
                // the cached iteration state.
                response.Iteration = this.GetBroaderIterationForCombinedResponse(response.Iteration, this.NewAndModifiedObjectIteration);
                if (this.manualPositionAdjustment != PositionAdjustment.SkipForward)
                {
                    response.NewAndModifiedObjects = this.NewAndModifiedObjects;
                    response.NewAndModifiedObjectsData = this.NewAndModifiedObjectsData;
                }

                // Resetting lets the next fetched batch set the iteration state again from
                // scratch.
                this.NewAndModifiedObjectIteration = default(CrawlerResponse.CrawlerIteration);
                this.NewAndModifiedObjects = new List<ObjectVersionIdentity>();
                this.NewAndModifiedObjectsData = new List<ObjectVersionData>();
            }

            if (request.ControlFlags.AcceptDestructions)
            {
                // Same merge as for modifications; kinds the request did not accept keep their
                // cache and iteration state.
                response.Iteration = GetBroaderIterationForCombinedResponse(response.Iteration, this.RemovedObjectIteration);
                if (this.manualPositionAdjustment != PositionAdjustment.SkipForward)
                {
                    response.RemovedObjects = this.RemovedObjects;
                }
                this.RemovedObjects = new List<ObjectIdentity>();
                this.RemovedObjectIteration = default(CrawlerResponse.CrawlerIteration);
            }
        }

        /// <summary>
        /// A pending restart counts as more objects, because it will start a new round.
        /// </summary>
        public bool HasCrawlerMoreObjects(Position expectedPosition)
        {
            return this.ShouldRestartCrawling() != RestartBehavior.NoRestart ||
                this.CurrentCrawler.HasMoreObjects(expectedPosition);
        }

        /// <summary>
        /// Delegated to whichever crawler Type selects, so the answer can change when crawling
        /// switches from full to delta.
        /// </summary>
        public bool CanReturnRemovedObjects => this.CurrentCrawler.CanReturnRemovedObjects;

        /// <summary>
        /// Restores all saved state. Only the crawler matching Type is moved, and its result is the
        /// return value; a Delta position with no delta crawler returns false.
        /// </summary>
        public bool MoveToPosition(RepositoryCrawlerPosition position)
        {
            this.Type = position.Type;
            this.DeltaCrawlerPosition = Position.Create(position.DeltaCrawlerPosition);
            this.NewAndModifiedObjects = position.ChangedObjects
                                                .Select(o => o.ToIdentity())
                                                .ToList();
            // Object data is not part of the saved position. Clearing it leaves the lists of
            // unequal length, so later crawler batches append identities only until the cache is
            // handed out.
            this.NewAndModifiedObjectsData.Clear();
            this.RemovedObjects = position.RemovedObjects
                                                .Select(o => o.ToIdentity(includeVersion: false))
                                                .ToList();
            this.CrawlingStartedUtc = position.CrawlingStartedUtc;
            this.PreviousCrawlingStartedUtc = position.PreviousCrawlingStartedUtc;
            this.PreviousNewObjectCheckStartedUtc = position.PreviousNewObjectCheckStartedUtc;
            this.CrawlingCompletedUtc = position.CrawlingCompletedUtc;
            bool succeeded = false;
            if (this.DeltaCrawler != null &&
                this.Type == RepositoryCrawlerPosition.CrawlerType.Delta)
            {
                succeeded = this.DeltaCrawler.MoveToPosition(this.DeltaCrawlerPosition);
            }
            if (this.Type == RepositoryCrawlerPosition.CrawlerType.FullCrawler)
            {
                succeeded = this.FullCrawler.MoveToPosition(Position.Create(position.FolderCrawlerPosition));
            }
            // After a successful restore onto an exhausted full crawler, the next step is taken at
            // once by switching to the delta crawler when one exists.
            if (succeeded)
            {
                this.TrySwitchCrawler(Position.Create(position.FolderCrawlerPosition));
            }
            return succeeded;
        }

        /// <summary>
        /// Restarts at the first position and returns the new state in its serialized form.
        /// </summary>
        string IRepositoryCrawler.MoveToFirstPosition()
        {
            this.MoveToFirstPosition();
            return this.GetCurrentPositionAsString();
        }

        /// <summary>
        /// Full restart. The old start time becomes the previous start only if a round ever
        /// started. Clearing PreviousNewObjectCheckStartedUtc makes the new full round an initial
        /// round that indexes every object.
        /// </summary>
        private Position MoveToFirstPosition()
        {
            var result = this.ResetCrawlerPosition();
            if (this.CrawlingStartedUtc > Constants.ZeroFileTimeUtc)
            {
                this.PreviousCrawlingStartedUtc = this.CrawlingStartedUtc;
            }
            else
            {
                this.PreviousCrawlingStartedUtc = null;
            }
            this.PreviousNewObjectCheckStartedUtc = null;
            // The new round's start time is later compared with PreviousNewObjectCheckStartedUtc
            // and becomes the previous start when the round completes.
            this.CrawlingStartedUtc = DateTime.UtcNow;
            this.CrawlingCompletedUtc = null;
            return result;
        }

        /// <summary>
        /// The cache is checked before the crawler. With the cache empty, the crawler's answer
        /// alone decides between Available and PauseUntilOperationIdle.
        /// </summary>
        private IndexerDataAvailability GetDataAvailabilityForRequest(IndexingRequest request, Position expectedPosition)
        {
            if (this.TryGetDataAvailabilityLocallyForRequest(request, out var dataAvailability))
            {
                return dataAvailability;
            }
            // If no locally cached data available or data is removed from cache/local storage ask for more from worker crawler
            if (!this.HasCrawlerMoreObjects(expectedPosition))
            {
                return IndexerDataAvailability.PauseUntilOperationIdle;
            }
            return IndexerDataAvailability.Available;
        }

        /// <summary>
        /// Same as MoveToFirstPosition but keeps PreviousNewObjectCheckStartedUtc, so the new round
        /// is a quick change check or a reiteration. With the default 4260 minutes, a last full
        /// check 70 hours before the new start gives a quick check; 72 hours before gives a
        /// reiteration.
        /// </summary>
        private Position RestartWithModifications()
        {
            var result = this.ResetCrawlerPosition();
            if (this.CrawlingStartedUtc > Constants.ZeroFileTimeUtc)
            {
                this.PreviousCrawlingStartedUtc = this.CrawlingStartedUtc;
            }
            else
            {
                this.PreviousCrawlingStartedUtc = null;
            }
            this.CrawlingStartedUtc = DateTime.UtcNow;
            this.CrawlingCompletedUtc = null;
            return result;
        }

        /// <summary>
        /// Return and update current crawler's position
        /// </summary>
        public RepositoryCrawlerPosition GetCurrentPosition()
        {
            // Only the active crawler's position is read; on Delta the full-crawler part is the
            // default Position.
            Position folderCrawlerPosition;
            switch (this.Type)
            {
                case RepositoryCrawlerPosition.CrawlerType.FullCrawler:
                    folderCrawlerPosition = this.FullCrawler.GetCurrentPosition();
                    break;
                case RepositoryCrawlerPosition.CrawlerType.Delta:
                    // Refreshing the stored delta position here means a save keeps the delta
                    // crawler's latest progress.
                    this.DeltaCrawlerPosition = this.DeltaCrawler.GetCurrentPosition();
                    folderCrawlerPosition = default(Position);
                    break;
                default:
                    throw new Exception($"Unexpected crawler type ${this.Type}.");
            }
            // Cached identities are stored in ObjVer/ObjId form, so MoveToPosition can restore
            // them with ToIdentity.
            return new RepositoryCrawlerPosition(
                this.Type,
                this.DeltaCrawlerPosition.Value,
                folderCrawlerPosition.Value,
                this.NewAndModifiedObjects.Select(o => o.ToObjVer(this.Declaration, this.ConnectionId)).ToList(),
                this.RemovedObjects.Select(o => o.ToObjId(this.Declaration, this.ConnectionId)).ToList(),
                this.CrawlingStartedUtc,
                this.PreviousCrawlingStartedUtc,
                this.PreviousNewObjectCheckStartedUtc,
                this.CrawlingCompletedUtc
                );
        }

        /// <summary>
        /// Picks the starting position: without a restart, the request's saved position for the
        /// active crawler; otherwise the position returned by the matching reset, which also clears
        /// the cache.
        /// </summary>
        public CrawlerResponse GetNextBatchFromCrawler(IndexingRequest request, int preferredBatchSize)
        {
            Position crawlerPosition;
            switch (this.ShouldRestartCrawling())
            {
                case RestartBehavior.NoRestart:
                    crawlerPosition = this.GetCurrentCrawlerPositionFromRequest(request);
                    break;
                case RestartBehavior.MoveToFirstPosition:
                    crawlerPosition = this.MoveToFirstPosition();
                    break;
                case RestartBehavior.ReturnOnlyModifiedObjects:
                    crawlerPosition = this.RestartWithModifications();
                    break;
                default:
                    throw new InvalidOperationException();
            }
            var responseFromCrawler = this.CurrentCrawler.GetNextBatch(
                crawlerPosition,
                preferredBatchSize);
            // A pause or an empty batch suggests the full crawler may be finished.
            // TrySwitchCrawler then moves to the delta crawler if the full crawler has no more
            // objects; it does nothing when already on Delta.
            if (responseFromCrawler.MoreDataAvailable == CrawlerResponse.DataAvailability.PauseUntilOperationIdle ||
                !responseFromCrawler.NewAndModifiedObjects.Any() && !responseFromCrawler.RemovedObjects.Any())
            {
                this.TrySwitchCrawler(this.FullCrawler.GetCurrentPosition());
            }
            return responseFromCrawler;
        }

        public bool HasDeltaCrawler()
        {
            return this.DeltaCrawler != null;
        }

        /// <summary>
        /// Builds a status view without touching the crawlers; it only combines cached display data
        /// with the crawler's timestamps and flags.
        /// </summary>
        public CrawlerInstanceDisplayData GetCachedCrawlerInstanceDisplayDataTs(
            CrawlerInstanceId crawlerInstanceId,
            bool calculatingDisplayData)
        {
            // Status stays None unless a source supports calculation. Otherwise it is
            // Recalculating during a calculation, UpToDate after any calculation has finished, and
            // Awaiting before one has.
            CrawlerInstanceDisplayDataCalculationStatus calculationStatus = CrawlerInstanceDisplayDataCalculationStatus.None;
            {
                if (this.CalculatingCrawlerDisplayDataSupported)
                {
                    if (calculatingDisplayData)
                    {
                        calculationStatus = CrawlerInstanceDisplayDataCalculationStatus.Recalculating;
                    }
                    else
                    {
                        if (this.CrawlerDisplayDataLastCalculatedUtc.HasValue)
                        {
                            calculationStatus = CrawlerInstanceDisplayDataCalculationStatus.UpToDate;
                        }
                        else
                        {
                            calculationStatus = CrawlerInstanceDisplayDataCalculationStatus.Awaiting;
                        }
                    }
                }
            }

            // An algorithm is reported only while a round is running (started and not completed).
            // On a full crawl with a delta crawler present, every full-scan check returns false,
            // so None is reported.
            CrawlingAlgorithm currentIterationAlgorithm = CrawlingAlgorithm.None;
            {
                if (this.CrawlingStartedUtc > Constants.ZeroFileTimeUtc &&
                    !this.CrawlingCompletedUtc.HasValue)
                {
                    if (this.Type == RepositoryCrawlerPosition.CrawlerType.Delta)
                    {
                        currentIterationAlgorithm = CrawlingAlgorithm.DeltaCrawling;
                    }
                    else if (this.IsOnFullScanCrawlingAndInitialRound())
                    {
                        currentIterationAlgorithm = CrawlingAlgorithm.FullScanInitialRound;
                    }
                    else if (this.IsOnFullScanCrawlingAndReiterationRound())
                    {
                        currentIterationAlgorithm = CrawlingAlgorithm.FullScanReiterationRound;
                    }
                    else if (this.IsOnFullScanCrawlingAndQuickChangeDetectionCheck())
                    {
                        currentIterationAlgorithm = CrawlingAlgorithm.QuickChangeDetectionCheck;
                    }
                }
            }

            // Shows a requested manual adjustment that has not been consumed yet;
            // ResetCrawlerPosition sets it back to None.
            var possibleAdjustmentInProgress = "";
            if (this.manualPositionAdjustment == PositionAdjustment.Restart)
            {
                possibleAdjustmentInProgress = "[Restarting]";
            }
            else if (this.manualPositionAdjustment == PositionAdjustment.SkipForward)
            {
                possibleAdjustmentInProgress = "[Skipping forward]";
            }

            return new HostCrawlerInstanceDisplayData
            (
                crawlerInstanceId,
                currentIterationAlgorithm,
                this.CrawlingStartedUtc > Constants.ZeroFileTimeUtc ? this.CrawlingStartedUtc : (DateTime?)null,
                this.CrawlingCompletedUtc,
                this.CachedFullCrawlerDisplayData,
                this.CachedDeltaCrawlerDisplayData,
                calculationStatus,
                this.CrawlerDisplayDataLastCalculatedUtc,
                this.CrawlerDisplayDataLastUpdatedUtc,
                possibleAdjustmentInProgress
            );
        }

        /// <summary>
        /// Cheap refresh that builds on the previous cached data. Delta display data is produced
        /// only while Type is Delta and otherwise replaced by null. It stops early, without
        /// changing anything, if cancellation is requested between the two sources.
        /// </summary>
        public void UpdateCrawlerInstanceDisplayData(CancellationToken stopToken)
        {
            if (stopToken.IsCancellationRequested)
                return;

            var fullDataSource = this.FullCrawler?.DisplayDataSource;
            var deltaDataSource = this.DeltaCrawler?.DisplayDataSource;

            // With neither source present, the cached data and timestamps are left as they are.
            if (fullDataSource != null || deltaDataSource != null)
            {
                var calculating = (fullDataSource != null && fullDataSource.FullCrawlerDisplayDataCalculationSupported) ||
                                  (deltaDataSource != null && deltaDataSource.DeltaCrawlerDisplayDataCalculationSupported);

                var newFullDisplayData = fullDataSource?.GetUpdatedFullCrawlerDisplayData(
                    this.CachedFullCrawlerDisplayData);

                if (stopToken.IsCancellationRequested)
                    return;

                var newDeltaDisplayData = this.Type == RepositoryCrawlerPosition.CrawlerType.Delta ?
                    deltaDataSource?.GetUpdatedDeltaCrawlerDisplayData(this.CachedDeltaCrawlerDisplayData) :
                        null;

                this.CachedFullCrawlerDisplayData = newFullDisplayData;
                this.CachedDeltaCrawlerDisplayData = newDeltaDisplayData;
                this.CrawlerDisplayDataLastUpdatedUtc = DateTime.UtcNow;
                this.CalculatingCrawlerDisplayDataSupported = calculating;
            }
        }

        /// <summary>
        /// Full calculation. A source that is missing or does not support calculation yields null,
        /// which overwrites its cached data. Setting the calculation time makes later status
        /// reports UpToDate.
        /// </summary>
        public void CalculateCrawlerDisplayData(CancellationToken stopToken)
        {
            if (stopToken.IsCancellationRequested)
                return;

            FullCrawlerDisplayData newFullDisplayData = null;
            DeltaCrawlerDisplayData newDeltaDisplayData = null;

            var fullDataSource = this.FullCrawler?.DisplayDataSource;
            if (fullDataSource != null &&
                fullDataSource.FullCrawlerDisplayDataCalculationSupported)
            {
                newFullDisplayData = fullDataSource.CalculateFullCrawlerDisplayData();
            }

            if (stopToken.IsCancellationRequested)
                return;

            var deltaDataSource = this.DeltaCrawler?.DisplayDataSource;
            if (deltaDataSource != null &&
                deltaDataSource.DeltaCrawlerDisplayDataCalculationSupported)
            {
                newDeltaDisplayData = deltaDataSource.CalculateDeltaCrawlerDisplayData();
            }

            this.CachedFullCrawlerDisplayData = newFullDisplayData;
            this.CachedDeltaCrawlerDisplayData = newDeltaDisplayData;
            this.CrawlerDisplayDataLastCalculatedUtc = DateTime.UtcNow;
        }

        /// <summary>
        /// The volatile field lets an adjustment set from another thread be seen by the next batch.
        /// Restart is acted on by ShouldRestartCrawling only when there is no delta crawler;
        /// SkipForward is honoured in FillRepositoryCrawlerResponseFromCache.
        /// </summary>
        public void RequestPositionAdjustment(PositionAdjustment positionAdjustment)
        {
            this.manualPositionAdjustment = positionAdjustment;
        }

        /// <summary>
        /// Throws unless running under unit tests. The limit is static, so the change affects every
        /// instance.
        /// </summary>
        public static void SetCachedResultLimitForTesting(int newLimit)
        {
            if (UnitTestStatus.NotTesting)
            {
                throw new InvalidOperationException();
            }

            cachedResultLimit = newLimit;
        }

        #region helpers

        /// <summary>
        /// Only the accepted kinds count. With a batch size of 100, 60 cached modifications and 50
        /// removals give 110 when both are accepted, so no crawler call; for a modifications-only
        /// request they give 60, so the crawler is called.
        /// </summary>
        private bool HasEnoughDataForRequest(IndexingRequest request, int batchSize)
        {
            int cachedResults = 0;
            if (request.ControlFlags.AcceptModifications)
            {
                cachedResults += this.NewAndModifiedObjects.Count(); 
            }
            if (request.ControlFlags.AcceptDestructions)
            {
                cachedResults += this.RemovedObjects.Count();
            }
            return cachedResults >= batchSize;
        }

        /// <summary>
        /// Takes the filtered path only when the crawler sent object data and the cache lists are
        /// still parallel. Each object's data is then checked by ShouldObjectBeIndexed, and
        /// rejected objects are left out of both lists.
        /// </summary>
        private void AppendModificationsFromCrawler(CrawlerResponse responseFromCrawler)
        {
            if (responseFromCrawler.HasObjectData &&
                this.NewAndModifiedObjects.Count == this.NewAndModifiedObjectsData.Count)
            {
                var changedObjects = responseFromCrawler.NewAndModifiedObjects;
                var changedObjectsData = responseFromCrawler.NewAndModifiedObjectsData;

                var needToSortByIdentity = false;
                // Checks whether identities and data arrive pairwise in the same order; one
                // mismatch is enough to need sorting.
                for (int i = 0; i < responseFromCrawler.NewAndModifiedObjects.Count; i++)
                {
                    ObjectVersionIdentity identity = changedObjects[i];
                    ObjectVersionData data = changedObjectsData[i];
                    if (!identity.Equals(data.Identity))
                    {
                        needToSortByIdentity = true;
                        break;
                    }
                }

                // Sorting both lists with the same comparer lines each identity up again with its
                // data by index.
                if (needToSortByIdentity)
                {
                    changedObjects = changedObjects
                        .OrderBy(identity => identity, ConsistentObjectVersionIdentityComparer.Comparer)
                        .ToList();
                    changedObjectsData = changedObjectsData
                        .OrderBy(data => data.Identity, ConsistentObjectVersionIdentityComparer.Comparer)
                        .ToList();
                }

                for (int i = 0; i < changedObjects.Count; i++)
                {
                    ObjectVersionIdentity identity = changedObjects[i];
                    ObjectVersionData data = changedObjectsData[i];
                    if (this.ShouldObjectBeIndexed(data))
                    {
                        this.NewAndModifiedObjects.Add(identity);
                        this.NewAndModifiedObjectsData.Add(data);
                    }
                }
            }
            else
            {
                // Without usable data, identities are appended unfiltered and the data list is
                // cleared, so later batches also skip filtering until the cache is replaced.
                this.NewAndModifiedObjects.AddRange(responseFromCrawler.NewAndModifiedObjects);
                this.NewAndModifiedObjectsData.Clear();
            }
        }

        /// <summary>
        /// Decided only by whether a delta crawler exists, so it is true even while Type is
        /// FullCrawler.
        /// </summary>
        private bool IsOnDeltaCrawling()
        {
            return this.HasDeltaCrawler();
        }

        private bool IsOnFullScanCrawling()
        {
            return !this.IsOnDeltaCrawling();
        }

        /// <summary>
        /// True for the rounds that index every object, initial or reiteration; always false when a
        /// delta crawler exists.
        /// </summary>
        private bool IsOnFullScanCrawlingAndIteratingAllObjects()
        {
            if (this.HasDeltaCrawler())
            {
                return false;
            }
            if (this.IsOnFullScanCrawlingAndInitialRound()) { return true; }
            if (this.IsOnFullScanCrawlingAndReiterationRound()) { return true; }

            return false;
        }

        /// <summary>
        /// Initial round means no round has yet recorded a full new-object check.
        /// </summary>
        private bool IsOnFullScanCrawlingAndInitialRound()
        {
            if (this.HasDeltaCrawler())
            {
                return false;
            }
            if (!this.PreviousNewObjectCheckStartedUtc.HasValue)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With the default 4260 minutes and a last full check at Monday 00:00, a round starting
        /// after Wednesday 23:00 is a reiteration round.
        /// </summary>
        private bool IsOnFullScanCrawlingAndReiterationRound()
        {
            if (this.HasDeltaCrawler())
            {
                return false;
            }
            if (this.PreviousNewObjectCheckStartedUtc.HasValue)
            {
                if (this.CrawlingStartedUtc > this.PreviousNewObjectCheckStartedUtc.Value.AddMinutes(this.NewObjectCheckPeriodInMinutes))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The remaining full-scan case: only objects changed since the previous round start are
        /// indexed.
        /// </summary>
        private bool IsOnFullScanCrawlingAndQuickChangeDetectionCheck()
        {
            if (this.HasDeltaCrawler())
            {
                return false;
            }
            if (!this.IsOnFullScanCrawlingAndInitialRound() && !this.IsOnFullScanCrawlingAndReiterationRound())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Filter rules apply first, then the crawling mode decides. Only quick change-detection
        /// rounds compare modification times.
        /// </summary>
        private bool ShouldObjectBeIndexed(ObjectVersionData objectData)
        {
            // Skip object version if it is excluded, 
            var isObjVerData = objectData.ObjectVersionInfo != null;
            // Exclusion needs version info; data without it is never excluded here.
            if (isObjVerData && this.ObjectFilter.ShouldObjectBeExcluded(objectData))
            {
                return false;
            }
            if (this.IsOnDeltaCrawling())
            {
                return true;
            }
            // If we are on the initial round of full scan crawling, all objects should be indexed,
            // because crawler is performing the check for the first time, so all objects should be
            // new by definition.
            if (this.IsOnFullScanCrawlingAndInitialRound())
            {
                return true;
            }
            // If we are on the round of reperformning the full scan crawling, all objects should also
            // be indexed, because crawler is now performing a check for new objects that may have
            // been added without setting the last modified date correctly.
            if (this.IsOnFullScanCrawlingAndReiterationRound())
            {
                return true;
            }
            // If object version info is available, we can get the last modified time and if
            // it is earlier than the last crawling attempt, we can just ignore it.
            var lastObjectChange = objectData.GetLastChangeForIndexing(RepositoryConnectorHosting.ExtensionMethods.LastChangeUnavailable.UseObjectVersionInfoIfAvailable);
            // A missing time (zero or below) means the object is indexed. With a previous start of
            // 10:00, a change at 09:58 gives 10:01, which is later, so it is indexed; a change at
            // 09:56 gives 09:59, so it is skipped.
            if (lastObjectChange <= Constants.ZeroFileTimeUtc ||
                lastObjectChange.AddMinutes(ModifiedCheckGranularityInMinutes) > this.PreviousCrawlingStartedUtc.Value)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Records the end of a round. The current start becomes the previous start, so the next
        /// quick check compares against it.
        /// </summary>
        private void RepositoryCrawlingCompleted()
        {
            this.PreviousCrawlingStartedUtc = this.CrawlingStartedUtc;
            this.CrawlingCompletedUtc = DateTime.UtcNow;
            // Only rounds that saw every object move the new-object check time, which restarts the
            // NewObjectCheckPeriodInMinutes countdown.
            if (this.IsOnFullScanCrawlingAndIteratingAllObjects())
            {
                // Set this time, here is set the begining of the current iteration as we know that new objects possibly happended during iteration
                this.PreviousNewObjectCheckStartedUtc = this.CrawlingStartedUtc;
            }
        }

        /// <summary>
        /// Checked in order: a delta crawler disables all restarts; then a manual Restart; then an
        /// expired refresh period after completion; then a round that never started.
        /// </summary>
        private RestartBehavior ShouldRestartCrawling()
        {
            if (this.DeltaCrawler != null)
            {
                return RestartBehavior.NoRestart;
            }
            if (this.manualPositionAdjustment == PositionAdjustment.Restart)
            {
                return RestartBehavior.MoveToFirstPosition;
            }
            if (this.CrawlingCompletedUtc.HasValue)
            {
                // With the default 1380 minutes, a round completed at 08:00 triggers a refresh
                // restart on the first call after 07:00 the next day.
                if (this.CrawlingCompletedUtc.Value.AddMinutes(this.RefreshPeriodInMinutes) < DateTime.UtcNow)
                {
                    return RestartBehavior.ReturnOnlyModifiedObjects;
                }
            }

            if (this.CrawlingStartedUtc <= Constants.ZeroFileTimeUtc)
            {
                return RestartBehavior.MoveToFirstPosition;
            }

            return RestartBehavior.NoRestart;
        }

        /// <summary>
        /// Switches only from full to delta, only with a delta crawler present, and only once the
        /// full crawler reports no more objects past the given position.
        /// </summary>
        private bool TrySwitchCrawler(Position fullCrawlerPosition)
        {
            if (this.Type == RepositoryCrawlerPosition.CrawlerType.FullCrawler &&
                this.DeltaCrawler != null && !this.FullCrawler.HasMoreObjects(fullCrawlerPosition))
            {
                this.Type = RepositoryCrawlerPosition.CrawlerType.Delta;
                // The delta crawler resumes from the position saved at reset, so changes made
                // during the full scan are picked up.
                this.DeltaCrawler.MoveToPosition(this.DeltaCrawlerPosition);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shared by both restart paths: clears the cache and any manual adjustment, and returns to
        /// the full crawler at its first position.
        /// </summary>
        private Position ResetCrawlerPosition()
        {
            this.Type = RepositoryCrawlerPosition.CrawlerType.FullCrawler;
            this.DeltaCrawlerPosition = default(Position);
            this.NewAndModifiedObjects.Clear();
            this.NewAndModifiedObjectsData.Clear();
            this.RemovedObjects.Clear();
            this.manualPositionAdjustment = PositionAdjustment.None;
            if (this.DeltaCrawler != null)
            {
                // The delta crawler is moved to its latest position before the full scan starts,
                // and that position is stored for the later switch.
                this.DeltaCrawler.MoveToLatestPosition();
                this.DeltaCrawlerPosition = this.DeltaCrawler.GetCurrentPosition();
            }
            this.FullCrawler.MoveToFirstPosition();
            return this.FullCrawler.GetCurrentPosition();
        }

        /// <summary>
        /// CrawlingComplete, once reached, wins over any later state; otherwise the newer state is
        /// taken.
        /// </summary>
        private CrawlerResponse.CrawlerIteration GetBroaderIterationForCombinedResponse(
            CrawlerResponse.CrawlerIteration iterationOriginal,
            CrawlerResponse.CrawlerIteration iterationNew)
        {
            if (iterationOriginal == CrawlerResponse.CrawlerIteration.CrawlingComplete)
            {
                return iterationOriginal;
            }
            return iterationNew;
        }

        /// <summary>
        /// Move crawler to specified position
        /// </summary>
        /// <param name="position">String representation of position</param>
        /// <returns>True if move was succcesfull, false otherwise</returns>
        public bool MoveToPosition(string position)
        {
            // Deserialization failures reported through ReportError can give null, which is
            // returned as a failed move.
            var repositoryCrawlerPosition = CustomCrawler<RepositoryCrawlerPosition>.DeserializePosition(
                position, this.ReportError);
            if (repositoryCrawlerPosition == null) return false;
            return this.MoveToPosition(repositoryCrawlerPosition);
        }

        public string GetCurrentPositionAsString()
        {
            return CustomCrawler<RepositoryCrawlerPosition>.SerializePosition(this.GetCurrentPosition());
        }

        /// <summary>
        /// The request's LastVersion timestamp holds an IndexingState in JSON, whose
        /// CrawlerPosition stores both crawlers' positions. A parse that yields null at either step
        /// throws InvalidCrawlerPositionException.
        /// </summary>
        private Position GetCurrentCrawlerPositionFromRequest(IndexingRequest request)
        {
            var repositoryState = request.LastVersion.GetTimestampAsString().FromJson<IndexingState>();
            if (repositoryState == null) throw new InvalidCrawlerPositionException(request.LastVersion.GetTimestampAsString());

            var combinedPosition = CustomCrawler<CrawlerPositions>.DeserializePosition(
                repositoryState.CrawlerPosition, this.ReportError);
            if (combinedPosition == null) throw new InvalidCrawlerPositionException(repositoryState.CrawlerPosition);

            // The part that is used depends on the current Type, so a switch between crawlers
            // changes which stored position is read.
            switch (this.Type)
            {
                case RepositoryCrawlerPosition.CrawlerType.FullCrawler:
                    return Position.Create(combinedPosition.FullCrawlerPosition);
                case RepositoryCrawlerPosition.CrawlerType.Delta:
                    return Position.Create(combinedPosition.DeltaCrawlerPosition);
            }
            throw new Exception($"Unexpected crawler type: {this.Type}.");
        }
        #endregion

        #region IDisposable method implementation
        /// <summary>
        /// Disposes both wrapped crawlers and drops the cached lists.
        /// </summary>
        public void Dispose()
        {
            if (this.DeltaCrawler != null)
            {
                this.DeltaCrawler.Dispose();
            }
            this.FullCrawler.Dispose();
            this.NewAndModifiedObjects = null;
            this.RemovedObjects = null;
        }
        #endregion

        #region Error reporting
        /// <summary>
        /// Callback for position deserialization: returns true for levels below Fatal and false for
        /// Fatal and above, relying on the enum's ordering.
        /// </summary>
        private bool ReportError(string msg, OSS.ExternalRepositories.ErrorLevel errorLevel)
        {
            return errorLevel < OSS.ExternalRepositories.ErrorLevel.Fatal;
        }
        #endregion

    }
}
