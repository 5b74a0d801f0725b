/*
 * Indexing parameters that add an object id to continue from. Copies with new control flags keep
 * the other values. Equality compares RequestedObjects and LastObjectId, treating a null
 * LastObjectId as its own case.
 */
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Parameters for combined indexing
    /// </summary>
    public class CombinedIndexingParameters : IndexerParameterBase<CombinedIndexingParameters>
    {
        /// <summary>
        /// Continue indexing from the object id identified in this parameter.
        /// </summary>
        public ObjID LastObjectId { get; set; }

        /// <inheritdoc />
        public override CombinedIndexingParameters OverrideControlFlags(IndexingRequestFlags flagsOverride)
        {
            // A new instance is built, so the original parameters stay unchanged and only
            // ControlFlags differs in the copy.
            return new CombinedIndexingParameters()
            {
                ControlFlags = flagsOverride,
                RequestedObjects = RequestedObjects,
                LastObjectId = LastObjectId
            };
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is CombinedIndexingParameters otherParams))
            {
                return false;
            }

            if (RequestedObjects != otherParams.RequestedObjects)
            {
                return false;
            }

            // Two null ids count as equal, and a null id never equals a non-null one.
            bool isHistory = LastObjectId == null;
            bool otherIsHistory = otherParams.LastObjectId == null;

            if (isHistory != otherIsHistory)
            {
                return false;
            }

            if (LastObjectId != null && !LastObjectId.Equals(otherParams.LastObjectId))
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // A null LastObjectId adds 0. For example, a base hash of 5 and an id hash of 7 give 5
            // * 23 + 7 = 122.
            return base.GetHashCode() * 23 + (LastObjectId?.GetHashCode() ?? 0);
        }
    }
}
