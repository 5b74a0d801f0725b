/*
 * Groups object file versions by the repository connection of their object, so each connection can
 * be handled separately, and collects the answers in the order the IDs were given. SetTargets
 * records each ID's index and adds a default placeholder to ResultObjects; MergeToResults then
 * writes each sub-result into the slot of its ID.
 */
using CyviRel.Common.Types;
using CyviRel.Extensibility.ExternalRepositories;
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class SystemObjectFileSplitter<TMFilesResult>
    {
        public Dictionary<string, List<ObjFileVer>> TargetIdentities { get; private set; } = new Dictionary<string, List<ObjFileVer>>();
        public List<TMFilesResult> ResultObjects { get; private set; } = new List<TMFilesResult>();

        private Dictionary<ObjFileVer, int> resultPositions = new Dictionary<ObjFileVer, int>();

        /// <summary>
        /// Example: files F1 and F2 of an object on connection A and G1 on connection B give A:
        /// [F1, F2], B: [G1] and slots 0, 1 and 2. Passing the same ObjFileVer twice throws from
        /// Dictionary.Add.
        /// </summary>
        public void SetTargets(List<ObjFileVer> ids)
        {
            int index = 0;
            foreach (ObjFileVer objFileId in ids)
            {
                resultPositions.Add(objFileId, index);
                ++index;

                string system = objFileId.ObjId.RepositoryConnectionId;

                List<ObjFileVer> systemGroup = null;
                TargetIdentities.TryGetValue(system, out systemGroup);
                if (systemGroup == null)
                {
                    systemGroup = new List<ObjFileVer>();
                    TargetIdentities.Add(system, systemGroup);
                }

                systemGroup.Add(objFileId);
                ResultObjects.Add(default(TMFilesResult));
            }
        }

        /// <summary>
        /// Merges in list order and stops at the first unknown ID with ApplicationException;
        /// entries merged before it stay in place.
        /// </summary>
        public void MergeToResults(List<System.Tuple<ObjFileVer, TMFilesResult>> subResults)
        {
            foreach (var result in subResults)
            {
                this.MergeToResults(result.Item1, result.Item2);
            }
        }

        public void MergeToResults(ObjFileVer cyvirelId, TMFilesResult result)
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
