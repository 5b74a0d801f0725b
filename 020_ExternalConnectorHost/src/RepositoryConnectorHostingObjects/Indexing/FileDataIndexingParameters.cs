/*
 * Adds the IncludeAllFileIds flag to the base indexer parameters, with copying and value equality.
 * OverrideControlFlags builds a new instance that replaces the control flags and copies
 * RequestedObjects and the flag. Equality compares RequestedObjects and IncludeAllFileIds and
 * ignores ControlFlags.
 */
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Indexing
{
    /// <summary>
    /// Additional parameters specific to FileData indexing.
    /// </summary>
    public class FileDataIndexingParameters
        : IndexerParameterBase<FileDataIndexingParameters>
    {
        /// <summary>
        /// True if all file Ids (including FileVer extensions) should be included, otherwise only parent.
        /// </summary>
        internal bool IncludeAllFileIds { get; set; }

        /// <inheritdoc />
        public override FileDataIndexingParameters OverrideControlFlags(IndexingRequestFlags flagsOverride)
            => new FileDataIndexingParameters()
            {
                ControlFlags = flagsOverride,
                RequestedObjects = RequestedObjects,
                IncludeAllFileIds = IncludeAllFileIds
            };

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is FileDataIndexingParameters other))
            {
                return false;
            }

            // Instances that differ only in ControlFlags still compare equal, because ControlFlags
            // is never checked.
            if (RequestedObjects != other.RequestedObjects)
            {
                return false;
            }

            if (IncludeAllFileIds != other.IncludeAllFileIds)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash uses only the flag, so equal instances always hash alike: true gives 23 + 1
            // = 24, and false gives 23 + 0 = 23.
            return unchecked(1 * 23) + IncludeAllFileIds.GetHashCode();
        }
    }
}
