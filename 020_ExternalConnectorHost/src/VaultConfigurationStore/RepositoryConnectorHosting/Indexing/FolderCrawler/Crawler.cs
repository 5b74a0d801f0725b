using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using CyviRel.Extensibility.Hosting.ExternalRepositories;
using CyviRel.Common.Types;
using CyviRel.Extensibility.Applications;
using FolderContents = CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler.FolderContents;
using ExternalFolderContents = CyviRel.Extensibility.ExternalRepositories.FolderContents;
using HostFolderContentsRequest = CyviRel.Extensibility.Hosting.ExternalRepositories.HostFolderContentsRequest;
using System.IO;
using FolderData = CyviRel.Extensibility.ExternalRepositories.FolderData;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing.FolderCrawler
{
	/// <summary>
	/// Crawls a repository by walking its folders, starting from the root folder, and returns
	/// new and modified objects in batches of the preferred size.
	/// </summary>
	public class Crawler :
		CustomCrawler<CrawlerPosition>,
		IFolderContentsForIndexing,
		IFullCrawlerDisplayDataSource
	{
		private const int MaximumBatchProcessingTimeInMilliseconds = 15000;

		/// <summary>
		/// How many times we will retry an operation when the exception type indicates that the session was lost.
		/// </summary>
		private const int ExternalTransientErrorLimit = 25;

		private RemoteRef<FolderCrawlerOptions> optionsHandle;

		private ProcessingQueue processingQueue;

		private int failedObjects;

		private int reportedFailedObjects;

		private RepositoryConnectorContext cachedContext;

		private string ExternalRepositoryConnectionId { get; set; }

		private IApplicationContext ApplicationContext { get; }

		private RepositoryConnectorHost Host { get; set; }

		private int CrawlingPositionVersion => processingQueue.StructureVersion;

		public override bool HasMoreObjects
		{
			get
			{
				if (processingQueue.ItemsInQueue)
					return true;
				return false;
			}
		}

		public override bool CanReturnRemovedObjects => false;

		private ErrorReportingLevel errorReportingLevel = (ErrorReportingLevel)int.MaxValue;

		private HashSet<FolderIdentity> FolderBlacklist { get; } = new HashSet<FolderIdentity>();

		internal Crawler(
			string connectionId, 
			ConnectionInfo connectionInfo, 
			IApplicationContext appContext, 
		    RepositoryConnectorHost host, 
			ErrorReportingLevel errorReportingLevel,
			RemoteRef<FolderCrawlerOptions> optionsHandle)
		{
			this.errorReportingLevel = errorReportingLevel;
			this.optionsHandle = optionsHandle;
			ApplicationContext = appContext;

			foreach (FolderIdentity id in connectionInfo.FolderCrawlerOptions.FolderBlacklist)
				FolderBlacklist.Add(id);

			ExternalRepositoryConnectionId = connectionId;
			Host = host;

			processingQueue = new ProcessingQueue(2);
		}

		/// <summary>
		/// Crawls through the repository, and returns new and modified objects, as well as
		/// folders, in a interspersed way so that we get something out at regular intervals;
		/// this way, objects will be committed to the database sooner.
		/// </summary>
		/// <param name="preferredBatchSize"></param>
		/// <returns></returns>
		public override CrawlerResponse GetNextBatch(int preferredBatchSize)
		{
			if (!this.HasMoreObjects)
			{
				return new CrawlerResponse();
			}
			else
				if (!this.processingQueue.ItemsInQueue)
				RestartCrawling();
			CrawlerFolder crawlingFolder = null; // do not define refactor or assign, this is a 'local variable' outside of the try block
			try
			{
				Stopwatch sw = new Stopwatch();
				sw.Start();

				List<ObjectVersionData> resultBatch = new List<ObjectVersionData>(preferredBatchSize);
				List<CrawlerObject> candidates = new List<CrawlerObject>(preferredBatchSize);
				IFolderContentsForIndexing crawler = this;
				do
				{
					if (!this.processingQueue.ObjectsInQueue && this.processingQueue.TryPopFolder(out crawlingFolder))
					{
						FolderContents pulledContents = crawler.GetFolderContentsForIndexing(crawlingFolder);
						foreach (CrawlerFolder folder in pulledContents.Folders)
							this.processingQueue.PushFolder(folder, crawlingFolder);
						foreach (CrawlerObject obj in pulledContents.Objects)
							this.processingQueue.PushObject(obj);
						crawlingFolder = null; // don't reference the variable in error-handling
					}

					// Fills the candidates object with objects that are potentially new or modified, if there are objects left in the queue
					// Allow less than the preferred batch size at a time (use <, not <=). 
					while (this.processingQueue.ObjectsInQueue && candidates.Count < preferredBatchSize)
						candidates.Add(this.processingQueue.PopObject());

					if (candidates.Count >= preferredBatchSize)
					{
						resultBatch.AddRange(GetNewAndModifiedObjects(candidates.Select(o => o.Data)));
						candidates.Clear();
					}

					// So long as there is stuff in the queue and we have space left in the batch and haven't tried too long ..
				} while (this.processingQueue.ItemsInQueue && resultBatch.Count < preferredBatchSize && sw.ElapsedMilliseconds < MaximumBatchProcessingTimeInMilliseconds);

				resultBatch.AddRange(GetNewAndModifiedObjects(candidates.Select(o => o.Data)));

				return new CrawlerResponse()
				{
					Iteration = CrawlerResponse.CrawlerIteration.FolderIteration,
					NewAndModifiedObjects = resultBatch.Select(o => o.Identity).ToList(),
					NewAndModifiedObjectsData = resultBatch,
					MoreDataAvailable = (this.HasMoreObjects ? CrawlerResponse.DataAvailability.InitialDataAvailable : CrawlerResponse.DataAvailability.NoDataAvailable)
				};
			}
			catch (Exception ex)
			{
				if (crawlingFolder?.Identity != null) // using null-conditional 
				{
					throw new Exception
						(string.Format(ErrorStrings.FolderCrawlingFailed
						, crawlingFolder.Identity.ToString()), ex);
				}
				throw;
			}
			finally
			{
				if (!this.processingQueue.ItemsInQueue)
					CrawlingCompleted();
			}
		}

		/// <summary>
		/// Finds out if a given object is new or modified (based on whether we know the version or not).
		/// If we know the version correctly, we'll ignore it. If we don't, or  the version is missing,
		/// we'd like to know that too. On the other hand, if we don't know if the object is modified or
		/// not but we have all the object data needed for to index it, we'd like to grab it.
		/// </summary>
		/// <param name="allObjects"></param>
		/// <returns></returns>
		private IEnumerable<ObjectVersionData> GetNewAndModifiedObjects(IEnumerable<ObjectVersionData> allObjects)
		{
			var replies = GetObjectDataForIndexing(allObjects.ToList()).ToList();
			var errorLogPath = GetLogPath();
			foreach (var reply in replies)
			{
				if (reply.Successful)
				{
					yield return reply.Result;
				}
				else if (errorReportingLevel >= ErrorReportingLevel.DebugInformation)
				{
					this.failedObjects++;
					try
					{
						File.AppendAllText(errorLogPath, string.Format(
								ErrorStrings.FailedCrawlingForSingleObject, reply.RequestedIdentity,
								reply.Error));
						this.reportedFailedObjects++;
					}
					catch
					{
						// Don't care if the log reporting fails.
					}
				}
			}
		}

		/// <summary>
		/// Retrieves object data for a list of objects from external connectors,
		/// but only if needed; if the objects already have the data that we need
		/// for indexing, they are included in the response as is.
		/// </summary>
		/// <remarks>Used by GetNewAndModifiedObjects()</remarks>
		/// <returns>Data requested</returns>
		private List<ObjectVersionDataResponse> GetObjectDataForIndexing(IReadOnlyList<ObjectVersionData> inputData)
		{
			return WithContext(context =>
			{
				var data =
					inputData.GroupBy(d => d.Identity).Select(group => group.First()).ToList();
				// First detect objects that already have enough data for indexing.
				var objectsWithEnoughData =
					data.Where(d => HasEnoughDataForIndexing(d, context)).ToDictionary(d => d.Identity,
						d => new ObjectVersionDataResponse(d.Identity, d));

				var replies = new List<ObjectVersionDataResponse>(objectsWithEnoughData.Values);

				if (objectsWithEnoughData.Count == data.Count)
				{
					// We already have all data we need, do not request anything.
					return replies;
				}

				HostObjectVersionDataRequest request = new HostObjectVersionDataRequest(context.Declaration.Target, context.MappedDeclaration.Types,
					context.MappedDeclaration.Properties
					);
				request.SetObjectInfoRequest(RequestPartUsage.MayBeUsed);
				request.SetPropertiesRequest(RequestPartUsage.MustBeUsedIfNoError);
				request.SetPermissionsRequest(RequestPartUsage.MustBeUsedIfNoError);

				replies.AddRange(RemoteCallControl.Extended(() =>
				{
					return ((IObjectSource)context.Session).GetObjectData(data.Where(d => !objectsWithEnoughData.ContainsKey(d.Identity)).Select(d => d.Identity).ToList(),
						request);
				}));
				return replies;
			});
		}

		// Some of the information that an external connector needs to provide by itself.
		private static readonly ObjectDataRequestFlags NoDataRequired = new ObjectDataRequestFlags();

		private static readonly ObjectDataRequestFlags ObjectInfoRequired = new ObjectDataRequestFlags
		{
			ObjectInfoRequested = true
		};

		public override CrawlerPosition GetCurrentPosition()
		{
			return new CrawlerPosition(
				CrawlingPositionVersion,
				processingQueue.GetFoldersForPosition(),
				processingQueue.GetObjectsForPosition(),
				failedObjects,
				reportedFailedObjects);
		}

		public override void MoveToFirstPosition()
		{
			FolderInfo rootFolder = GetRootFolder();
			if (!rootFolder.IsValid())
				throw new ConnectorException(ErrorType.InvalidParameters, string.Format(ErrorStrings.InvalidRootFolder, ExternalRepositoryConnectionId));
			processingQueue = new ProcessingQueue(2);

			if (!FolderBlacklist.Contains(rootFolder.Identity))
				processingQueue.PushFolder(CrawlerFolder.Root(rootFolder.Identity), null);

			failedObjects = 0;
			reportedFailedObjects = 0;
		}

		/// <summary>
		/// Retrieves the 'root folder' of a repository based on its ID.
		/// Used by RestartCrawling(), MoveToFirstPosition()
		/// </summary>
		/// <returns>The information about the root folder as Folder.Info</returns>
		private FolderInfo GetRootFolder()
		{
			return WithContext(context =>
			{
				string rootFolderId = context.Connection.Target.GetConnectionInfo().RootFolderId;
				var query = new HostFolderDataRequest(context.Declaration.Target).SetFolderInfoRequest(RequestPartUsage.MayBeUsed);
				return EnumerableResponse.Unwrap(
					context.AcquireFolderSource().GetFolderData(new[] { new FolderIdentity(rootFolderId) }, query),
					r => r.Result).Single().FolderInfo;
			});
		}

		public override void MoveToLatestPosition()
		{
			throw new NotSupportedException();
		}

		public override void MoveToPosition(CrawlerPosition position)
		{
			this.processingQueue = position.GetPositionForCrawler(this);
			failedObjects = position.FailedObjects;
			reportedFailedObjects = position.ReportedFailedObjects;
		}

		/// <summary>
		/// Handles error messages during Crawling.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="errorLevel"></param>
		/// <returns></returns>
		protected override bool ReportError(string msg, ErrorLevel errorLevel)
		{
			if (errorLevel >= (ErrorLevel)errorReportingLevel)
			{
				Host.ApplicationHost.ErrorReporter.Report(Host.GetConnectionFullNameAndId(ExternalRepositoryConnectionId), msg, ProviderErrorReporting.ErrorLevelToEventLogType(errorLevel));
			}
			return true;
		}

		FolderContents IFolderContentsForIndexing.GetFolderContentsForIndexing(CrawlerFolder folder)
		{
			var folders = new List<CrawlerFolder>();
			var objects = new List<CrawlerObject>();
			ExternalFolderContents folderContents;
			try
			{
				folderContents = GetFolderContentsFromConnector(folder.Identity);
			}
			catch (ConnectorException ex)
			{
				if (ex.HasErrorOfType(ErrorType.NoPermissionToAccessEntity, ErrorType.NoPermissionsToReadEntity))
				{
					return new FolderContents(folders, objects);
				}
				throw;
			}

			var candidates = folderContents.Folders.Where(candidate => !FolderBlacklist.Contains(candidate.Identity));

			var count = candidates.Count();

			foreach (FolderData f in candidates)
			{
				folders.Add(new CrawlerFolder(f.Identity, folder, false, 1d / count));
				if (optionsHandle.Target.IndexObjectDataAssociatedWithFolders &&
					f.ObjectData != null)
				{
					objects.Add(new CrawlerObject(f.ObjectData, folder));
				}
			}
			foreach (ObjectVersionData obj in folderContents.Objects)
			{
				objects.Add(new CrawlerObject(obj, folder));
			}

			folders.Sort(CrawlerFolder.ConsistentOrderComparer);
			objects.Sort();

			return new FolderContents(folders, objects);
		}

		private ExternalFolderContents GetFolderContentsFromConnector(FolderIdentity folder)
		{
			return WithContext(context =>
			{
				var objid = new HostObjectVersionDataRequest(
					context.Declaration.Target,
					context.MappedDeclaration.Types,
					context.MappedDeclaration.Properties
					);
				objid.SetPropertiesRequest(RequestPartUsage.MustBeUsedIfNoError);
				objid.SetPermissionsRequest(RequestPartUsage.MustBeUsedIfNoError);
				objid.SetIndexingInfoRequest(RequestPartUsage.MayBeUsed);

				var folderQuery =
					new HostFolderDataRequest(context.Declaration.Target).SetObjectDataRequest(RequestPartUsage.MayBeUsed, objid);

				var query = new HostFolderContentsRequest(context.Declaration.Target);
				if (Common.FlaggedFeatures.Server.SearchInExternalViewFolder)
				{
					objid.SetLocationRequest(RequestPartUsage.MustBeUsedIfNoError);
					objid.SetObjectInfoRequest(RequestPartUsage.MayBeUsed);
				}
				else
				{
					objid.SetObjectInfoRequest(RequestPartUsage.MustBeUsedIfNoError);
				}

				return FolderSourceHelper.GetFolderContentsAndCheckAccess(CallContext.Background,
					folder,query, objid, folderQuery, context);
			});
		}

		/// <summary>
		/// Restarts crawling from the root folder.
		/// </summary>
		private void RestartCrawling()
		{
			// Make sure the root folder is actually a valid folder.
			FolderInfo rootFolder = GetRootFolder();
			if (!rootFolder.IsValid())
				throw new ConnectorException(ErrorType.InvalidParameters, string.Format(ErrorStrings.InvalidRootFolder, ExternalRepositoryConnectionId));

			this.failedObjects = 0;
			this.reportedFailedObjects = 0;

			processingQueue = new ProcessingQueue(2);
			// Check if the root folder is blacklisted.
			if (!FolderBlacklist.Contains(rootFolder.Identity))
				processingQueue.PushFolder(CrawlerFolder.Root(rootFolder.Identity), null);
		}

		/// <summary>
		/// Executed when crawling is complete.
		/// </summary>
		private void CrawlingCompleted()
		{
			try
			{
				if (this.failedObjects > 0)
				{
					var message = string.Format(ErrorStrings.FailedObjectsDuringFolderCrawling, this.failedObjects, GetLogPath());
					if (this.failedObjects > this.reportedFailedObjects)
					{
						message += string.Format(ErrorStrings.FailedObjectReportsDuringFolderCrawling, this.failedObjects - this.reportedFailedObjects);
					}
					Host.ApplicationHost.ErrorReporter.ReportWarning(Host.GetConnectionFullNameAndId(ExternalRepositoryConnectionId),
						message);
				}
			}
			catch (Exception)
			{
				// Something failed. We don't really care about it, so let's not do anything.
				return;
			}
		}

		private string GetLogPath()
		{
			return System.IO.Path.Combine(ApplicationContext.TempPath, ExternalRepositoryConnectionId + "-FolderCrawler.log");
		}

		/// <summary>
		/// Determines if there is enough data for indexing.
		/// </summary>
		/// <param name="data">Object properties</param>
		/// <param name="context"></param>
		private static bool HasEnoughDataForIndexing(ObjectVersionData data, RepositoryConnectorContext context)
		{
			var fullCheck = data.HasRequiredData(NoDataRequired, RequestPartUsage.MayBeUsed,
				context.ConnectionInfo.PermissionsCapabilities);
			if (fullCheck)
			{
				return true;
			}
			var allButLocation = data.HasRequiredData(ObjectInfoRequired, RequestPartUsage.NotUsed,
				context.ConnectionInfo.PermissionsCapabilities);
			if (allButLocation)
			{
				return true;
			}
			// Otherwise indexing doesn't have enough data.
			return false;
		}

		private TResult WithContext<TResult>(Func<RepositoryConnectorContext, TResult> func)
		{
			int attemptsLeft = 2;
			do
			{
				attemptsLeft--;
				if (this.cachedContext == null)
				{
					this.cachedContext = Host.GetContext(CallContext.Background, ExternalRepositoryConnectionId);
				}
				try
				{
					return func(this.cachedContext);
				}
				catch (ConnectorException ex)
				{
					if (!ex.ErrorType.IsSessionTransient())
					{
						throw;
					}
					this.cachedContext?.Dispose();
					this.cachedContext = null;
					if (attemptsLeft == 0)
					{
						throw;
					}
					continue; // retry
				}
				catch (Exception)
				{
					this.cachedContext?.Dispose();
					this.cachedContext = null;
					if (attemptsLeft == 0)
					{
						throw;
					}
					continue; // retry
				}
			} while (attemptsLeft > 0);
			throw new ApplicationException("Attempts exhausted without error");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.cachedContext?.Close();
				this.cachedContext?.Dispose();
			}
			base.Dispose(disposing);
		}

		public FullCrawlerDisplayData GetUpdatedFullCrawlerDisplayData(FullCrawlerDisplayData calculatedDisplayData)
		{
			var output = new FullCrawlerDisplayData();

			if (processingQueue.ItemsInQueue)
			{
				output.Progress = (1 - processingQueue.GetUnprocessedWeight()) * 100;
			}

			return output;
		}

		public bool FullCrawlerDisplayDataCalculationSupported => false;

		public FullCrawlerDisplayData CalculateFullCrawlerDisplayData()
		{
			throw new NotSupportedException();
		}
	}
}
