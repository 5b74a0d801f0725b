using CyviRel.Extensibility.ExternalRepositories;
using System.Collections.Generic;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    public class ConsistentObjectVersionIdentityComparer : IComparer<ObjectVersionIdentity>
    {
        public static readonly ConsistentObjectVersionIdentityComparer Comparer = new ConsistentObjectVersionIdentityComparer();

        private ConsistentObjectVersionIdentityComparer()
        {
        }

        /// <summary>
        /// Compares two objects - much like string.compare, this class can be used to return static comparison status for ordering and HashMap bucket location - it does not indicate quality
        /// </summary>
        /// <param name="x">an indentifier for an object + version to compare</param>
        /// <param name="y">an indentifier for an object + version to compare</param>
        /// <returns>0 if the inputs are equal; -1 if x is less than y, 1 if x is greater than y</returns>
        public int Compare(ObjectVersionIdentity x, ObjectVersionIdentity y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            if (x.Id == null && y.Id != null)
            {
                return -1;
            }

            if (x.Id != null && y.Id == null)
            {
                return 1;
            }

            int diff = ObjectIdentity.Comparer.Compare(x, y);
            if (diff != 0)
            {
                return diff;
            }

            // No logical order between version ID's
            return string.Compare(x.VersionId, y.VersionId);
        }
    }
}
