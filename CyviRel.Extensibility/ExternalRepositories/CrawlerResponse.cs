using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// One batch of a crawler: the new and changed objects, the removed objects, and where the crawl stands.
	/// </summary>
	[Serializable]
	public class CrawlerResponse
	{
		/// <summary>
		/// Where the crawl stands after the batch.
		/// </summary>
		public enum CrawlerIteration
		{
			KeepOnGoing,
			FolderIteration,
			DeltaIteration,
			CrawlingComplete,
		}

		/// <summary>
		/// Whether the crawler has more data now.
		/// </summary>
		public enum DataAvailability
		{
			NotAvailable,
			NoDataAvailable,
			Available,
			InitialDataAvailable,
			PauseUntilOperationIdle,
		}

		public CrawlerIteration Iteration { get; set; }

		public DataAvailability MoreDataAvailable { get; set; }

		public IEnumerable<ObjectVersionIdentity> NewAndModifiedObjects { get; set; } = new ObjectVersionIdentity[0];

		/// <summary>
		/// The data of the new and changed objects, if the crawler returns it with the batch.
		/// </summary>
		public IEnumerable<ObjectVersionData> NewAndModifiedObjectsData { get; set; }

		public IEnumerable<ObjectIdentity> RemovedObjects { get; set; } = new ObjectIdentity[0];

		public bool HasObjectData => this.NewAndModifiedObjectsData != null;
	}
}
