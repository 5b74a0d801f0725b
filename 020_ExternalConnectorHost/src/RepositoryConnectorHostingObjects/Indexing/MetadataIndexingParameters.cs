/*
 * Adds the largest object ID from the previous batch to the base indexer parameters, so the next
 * metadata batch can continue from it. OverrideControlFlags returns a new instance with replaced
 * control flags and copies RequestedObjects and LastObjectId. Equality and hashing use
 * RequestedObjects and LastObjectId, treat null with care, and ignore ControlFlags.
 */
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Additional parameters specific to object property indexing.
    /// </summary>
    public class MetadataIndexingParameters
        : IndexerParameterBase<MetadataIndexingParameters>
    {
        /// <summary>
        /// The largest object id returned for the previous indexing batch.
        /// </summary>
        public ObjID LastObjectId { get; set; }
        
        /// <inheritdoc />
        public override MetadataIndexingParameters OverrideControlFlags(IndexingRequestFlags flagsOverride) => new MetadataIndexingParameters()
        {
            ControlFlags = flagsOverride,
            RequestedObjects = RequestedObjects,
            LastObjectId = LastObjectId
        };

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is MetadataIndexingParameters other))
            {
                return false;
            }

            if (RequestedObjects != other.RequestedObjects)
            {
                return false;
            }

            // Two null IDs count as equal, while a null ID never equals a set one.
            var lastNull = LastObjectId == null;
            var lastOtherNull = other.LastObjectId == null;
            if (lastNull != lastOtherNull)
            {
                return false;
            }
            
            // From this point both IDs are null or both are set, so only the set case needs
            // Equals.
            if (LastObjectId != null && !LastObjectId.Equals(other.LastObjectId))
            {
                return false;
            }

            return true;

        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // A null ID adds 0, so with a RequestedObjects hash of 2 the result is 2 * 23 + 0 =
            // 46, and unchecked lets the product wrap instead of throwing.
            return unchecked(RequestedObjects.GetHashCode() * 23 + (LastObjectId?.GetHashCode() ?? 0));
        }
    }
}
