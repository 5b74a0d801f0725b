/*
 * Groups object IDs by repository connection and reassembles the per-connection answers in the
 * original order, as the other splitters do, but also hands each merged result to an
 * ObjectTracker. Results placed through MergeToResults are tracked according to their type, while
 * AppendToUnorderedResults adds results after the positioned slots without tracking them.
 */
using CyviRel.Common.Types;
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	class SystemObjectSplitter<TMFilesId, TMFilesResult> where TMFilesId : ObjID
	{
		private ObjectTracker FileTracker { get; set; }

		public Dictionary<string, List<TMFilesId>> TargetIdentities { get; private set; } = new Dictionary<string, List<TMFilesId>>();
		public List<TMFilesResult> ResultObjects { get; private set; } = new List<TMFilesResult>();

		private Dictionary<TMFilesId, int> resultPositions = new Dictionary<TMFilesId, int>();

		public SystemObjectSplitter(ObjectTracker fileTracker)
		{
			this.FileTracker = fileTracker;
		}

		/// <summary>
		/// A placeholder for every ID is added here, so later merges only replace entries; a
		/// duplicate ID throws from Dictionary.Add.
		/// </summary>
		public void SetTargets(List<TMFilesId> objIDs)
		{
			int index = 0;
			foreach (TMFilesId Id in objIDs)
			{
				resultPositions.Add(Id, index);
				++index;
				var system = Id.RepositoryConnectionId;

				List<TMFilesId> systemGroup = null;
				TargetIdentities.TryGetValue(system, out systemGroup);
				if (systemGroup == null)
				{
					systemGroup = new List<TMFilesId>();
					TargetIdentities.Add(system, systemGroup);
				}

				systemGroup.Add(Id);
				ResultObjects.Add(default(TMFilesResult));
			}
		}

		public void MergeToResults(string externalRepository, List<System.Tuple<TMFilesId, TMFilesResult>> subResults)
		{
			foreach (var result in subResults)
			{
				MergeToResults(externalRepository, result.Item1, result.Item2);
			}
		}

		/// <summary>
		/// The slot is filled before tracking, so if tracking throws, the result is already stored.
		/// </summary>
		public void MergeToResults(string externalRepository, TMFilesId cyvirelId, TMFilesResult res)
		{
			int index;
			if (resultPositions.TryGetValue(cyvirelId, out index))
			{
				ResultObjects[index] = res;
				this.TrackObject(externalRepository, res);
			}
			else
			{
				throw new System.ApplicationException();
			}
		}

		/// <summary>
		/// Appends after all positioned slots, so these results have no ID position and are not
		/// tracked.
		/// </summary>
		public void AppendToUnorderedResults(string externalRepository, IEnumerable<TMFilesResult> subResults)
		{
			this.ResultObjects.AddRange(subResults);
		}

		/// <summary>
		/// Null results and primitive values are skipped; object versions are tracked directly,
		/// object infos through their latest version, and the four listed result types need no
		/// tracking. Any other type throws NotImplementedException, which propagates out of
		/// MergeToResults.
		/// </summary>
		private void TrackObject(string system, TMFilesResult result)
		{
			if (result == null || result.GetType().IsPrimitive)
				return;

			if (result is ObjectVersionEx)
			{
				var ov = result as ObjectVersionEx;
				this.FileTracker.TrackObject(system, ov);
			}
			else if (result is ExtObjectInfo)
			{
				var info = result as ExtObjectInfo;
				var ov = info.LatestObjectVersionInfo;

				this.FileTracker.TrackObject(system, ov);
			}
			else if(
				result is PropertyValueCollection ||
				result is VersionVisibilityCheckResult ||
				result is CyviRel.Common.Types.Acl.AccessControlEntryCollection ||
				result is AccessControlList)
			{ }
			else
			{
				throw new System.NotImplementedException($"Object tracking not implemented for {result.GetType()}");
			}
		}
	}
}
