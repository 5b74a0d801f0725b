/*
 * Carries one crawler call's response: its iteration, whether more data remains, the new or
 * modified object identities with optional per-object data, and the removed objects. Helpers
 * deduplicate the identities, pair each one with its data in a single forward scan, and turn
 * removals into failed call results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
	/// <summary>
	/// A single response from a crawler call.
	/// </summary>
	[DataContract(Namespace = DataContracts.Namespace)]
	public class RepositoryCrawlerResponse
	{
		/// <summary>
		/// Iteration
		/// </summary>
		[DataMember(IsRequired = true)]
		public CrawlerResponse.CrawlerIteration Iteration { get; set; }

		/// <summary>
		/// Whether there is more data available in the vault or not.
		/// </summary>
		[DataMember(IsRequired = true)]
		public IndexerDataAvailability MoreDataAvailable { get; set; }

		/// <summary>
		/// Objects which are new or modified and need to be processed.
		/// </summary>
		[DataMember(IsRequired = true)]
		public IReadOnlyList<ObjectVersionIdentity> NewAndModifiedObjects { get; set; } = new List<ObjectVersionIdentity>();

		///<inheritdoc cref="CyviRel.Extensibility.ExternalRepositories.CrawlerResponse.NewAndModifiedObjectsData"/>
		[DataMember(IsRequired = true)]
		public IReadOnlyList<ObjectVersionData> NewAndModifiedObjectsData { get; set; } = new List<ObjectVersionData>();

		///<inheritdoc cref="CyviRel.Extensibility.ExternalRepositories.CrawlerResponse.RemovedObjects"/>
		[DataMember(IsRequired = true)]
		public IReadOnlyList<ObjectIdentity> RemovedObjects { get; set; } = new List<ObjectIdentity>();

		/// <summary>
		/// Whether object data is available.
		/// </summary>
		public bool HasObjectData => NewAndModifiedObjectsData != null && NewAndModifiedObjects.Count == NewAndModifiedObjectsData.Count;

		internal IEnumerable<ObjectVersionIdentity> GetUniqueNewAndModifiedObjects()
		{
			return
				this.NewAndModifiedObjects
				.GetUniqueObjectsStable(identity => identity);
		}

		/// <summary>
		/// Pairing assumes the data list is in the same order as the identities, because the cursor
		/// only moves forward and skipped entries are consumed. For identities [A, B] and data [B,
		/// A], A skips B and matches at index 1, so B finds nothing and is paired with null.
		/// </summary>
		internal IEnumerable<KeyValuePair<ObjectVersionIdentity, ObjectVersionData>> GetUniqueNewAndModifiedObjectsWithData()
		{
			int currentData = 0;
			foreach (var objectIdentity in this.GetUniqueNewAndModifiedObjects())
			{
				ObjectVersionData objectVersionData = null;

				// The scan stops at the first match or at the end of the data. A missing match
				// leaves the cursor at the end, so every later identity is also paired with null.
				while (currentData < this.NewAndModifiedObjectsData.Count && objectVersionData == null)
				{
					var data = this.NewAndModifiedObjectsData[currentData];
					if (ObjectVersionIdentity.EqualityComparer.Equals(objectIdentity, data.Identity))
						objectVersionData = data;

					++currentData;
				}

				if (objectVersionData != null)
					yield return new KeyValuePair<ObjectVersionIdentity, ObjectVersionData>(
						objectIdentity,
						objectVersionData);
				else
					yield return new KeyValuePair<ObjectVersionIdentity, ObjectVersionData>(
						objectIdentity,
						null);
			}
		}

		/// <summary>
		/// Each removed object becomes a failed ConnectorCallResult with a NotFound error and no
		/// data, so callers see removals as failed results. The results are produced lazily on each
		/// enumeration.
		/// </summary>
		internal IEnumerable<ConnectorCallResult> GetRemovedObjectsAsCallResults(MappedRepositoryConnectorDeclaration declaration, string repositoryConnectionId)
		{
			foreach (var objectId in this.RemovedObjects)
			{
				var identity = CyviRel.Extensibility.Hosting.ExternalRepositories.Latest.ObjectVersionIdentity(objectId);
				var objVer = identity.ToObjVer(declaration, repositoryConnectionId);

				var error = new ErrorInfo(
					ErrorType.NotFound,
					ErrorStrings.CrawlerReportedAsRemoved);

				var result = new ConnectorCallResult(
					objVer,
					identity,
					null,
					null,
					error);

				yield return result;
			}
		}
	}
}
