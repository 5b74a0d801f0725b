/*
 * Pairs the access level an operation needs with whether object filtering must be checked. Each
 * static property builds a new instance on every read, so a caller can change the settable
 * properties without affecting other callers.
 */
using CyviRel.Common.Types.Acl;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    public class OperationPreconditions
    {
        public static OperationPreconditions None
        {
            // Only None skips the filtering check.
            get { return new OperationPreconditions { RequiredAccess = ObjectAccess.None, CheckFiltering = false }; }
        }

        public static OperationPreconditions Edit
        {
            get { return new OperationPreconditions { RequiredAccess = ObjectAccess.Edit, CheckFiltering = true }; }
        }

        public static OperationPreconditions Delete
        {
            get { return new OperationPreconditions { RequiredAccess = ObjectAccess.Delete, CheckFiltering = true }; }
        }

        public static OperationPreconditions Read
        {
            get { return new OperationPreconditions { RequiredAccess = ObjectAccess.Read, CheckFiltering = true }; }
        }

        public ObjectAccess RequiredAccess { get; set; }

        public bool CheckFiltering { get; set; }
    }
}
