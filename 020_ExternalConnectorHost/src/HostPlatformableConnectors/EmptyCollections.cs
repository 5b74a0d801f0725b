using VEAUT = CyviRel.Extensibility.Authentication;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Contains empty collections that can be reused.
    /// </summary>
    public static class EmptyCollections
    {
        /// <summary>
        /// A reusable object version authentication info collection.
        /// </summary>
        public static readonly VEAUT.AuthenticationInfoCollection AuthenticationInfo = new VEAUT.AuthenticationInfoCollection();
    }
}
