/*
 * Splits a list of external repository IDs into one group per repository connection, so each
 * connection can be queried separately, then puts the answers back in the order of the original
 * list. SetTargets must run first: it remembers each ID's index and fills ResultObjects with
 * default values, which MergeToResults then overwrites by ID.
 */
using CyviRel.Common.Types;
using System.Collections.Generic;


namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class SystemFolderSplitter<TMFilesResult> 
    {
        public Dictionary<string, List<ExternalRepositoryID>> TargetIdentities { get; private set; } = new Dictionary<string, List<ExternalRepositoryID>>();
        public List<TMFilesResult> ResultObjects { get; private set; } = new List<TMFilesResult>();

        private Dictionary<ExternalRepositoryID, int> resultPositions = new Dictionary<ExternalRepositoryID, int>();

        /// <summary>
        /// Example: IDs A1, B1 and A2 on connections A and B give the groups A: [A1, A2] and B:
        /// [B1], positions 0, 1 and 2, and three default results. A duplicate ID makes
        /// Dictionary.Add throw.
        /// </summary>
        public void SetTargets(List<ExternalRepositoryID> ids)
        {
            int index = 0;
            foreach (ExternalRepositoryID Id in ids)
            {
                resultPositions.Add(Id, index);
                ++index;
				var system = Id.RepositoryConnectionId;

				List<CyviRel.Common.Types.ExternalRepositoryID> systemGroup = null;
                TargetIdentities.TryGetValue(system, out systemGroup);
                if (systemGroup == null)
                {
                    systemGroup = new List<ExternalRepositoryID>();
                    TargetIdentities.Add(system, systemGroup);
                }

                systemGroup.Add(Id);
                ResultObjects.Add(default(TMFilesResult));
            }
        }

        public void MergeToResults(List<System.Tuple<ExternalRepositoryID, TMFilesResult>> subResults)
        {
            foreach (var result in subResults)
            {
                this.MergeToResults(result.Item1, result.Item2);
            }
        }

        /// <summary>
        /// An ID not passed to SetTargets throws ApplicationException; merging the same ID again
        /// overwrites its slot.
        /// </summary>
        public void MergeToResults(ExternalRepositoryID cyvirelId, TMFilesResult result)
        {
            int index;
            if (resultPositions.TryGetValue(cyvirelId, out index))
            {
                ResultObjects[index] = result;
            }
            else
            {
                throw new System.ApplicationException();
            }
        }
    }
}
