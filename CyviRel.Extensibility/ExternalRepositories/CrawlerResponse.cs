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
			NotSet = 0,
			VersionIdentityOnly = 1,
			NotAvailable = 2,
			Available = 3,
			PauseUntilOperationIdle = 4,

			/// <summary>Older name of <see cref="NotSet"/>.</summary>
			NoDataAvailable = NotSet,
			/// <summary>Older name of <see cref="Available"/>.</summary>
			InitialDataAvailable = Available,
		}

		public CrawlerIteration Iteration { get; set; }

		public DataAvailability MoreDataAvailable { get; set; }

		public List<ObjectVersionIdentity> NewAndModifiedObjects { get; set; } = new List<ObjectVersionIdentity>();

		/// <summary>
		/// The data of the new and changed objects, if the crawler returns it with the batch.
		/// </summary>
		public List<ObjectVersionData> NewAndModifiedObjectsData { get; set; }

		public List<ObjectIdentity> RemovedObjects { get; set; } = new List<ObjectIdentity>();

		public bool HasObjectData => this.NewAndModifiedObjectsData != null;
	}
}
