using CyviRel.Extensibility;
using CyviRel.Extensibility.Authentication;
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.Terminologies;
using CyviRel.GroundLink;
using System.Collections.Concurrent;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    /// <summary>
    /// A GroundLink wrapper for <see cref="IRepositoryConnection"/>.
    /// </summary>
    public class GroundLinkRepositoryConnection : IRepositoryConnection
    {
        /// <summary>
        /// Information regarding the remote service holding the connection.
        /// </summary>
        public virtual RemoteConnectionInfo Info { get; protected set; }

        /// <summary>
        /// The remote repository connection.
        /// </summary>
        private IRepositoryConnection remoteConnection;

        /// <summary>
        /// The remote host of the connection,
        /// i.e. G-Files.exe where the connection was created.
        /// </summary>
        public virtual IRepositoryConnection RemoteConnection
        {
            get
            {
                return remoteConnection;
            }
            set
            {
                this.remoteConnection = value;
                if (this.remoteConnection == null)
                {
                    this.CanOpenSessions = false;
                }
                else
                {
                    this.CanOpenSessions = this.remoteConnection.CanOpenSessions;
                }
                supportedAuthentications.Clear();
            }
        }

        /// <summary>
        /// Supported authentication information caching to avoid round trips.
        /// </summary>
        private readonly ConcurrentDictionary<AuthenticationReason, AuthenticationInfoCollection> supportedAuthentications = new ConcurrentDictionary<AuthenticationReason, AuthenticationInfoCollection>();

        /// <summary>
        /// Creates a connection wrapper.
        /// </summary>
        /// <param name="info">The information for this connection as it appears in G-Files.exe.</param>
        /// <param name="remoteConnection">The remote connection in G-Files.exe.</param>
        public GroundLinkRepositoryConnection(RemoteConnectionInfo info, IRepositoryConnection remoteConnection = null)
        {
            this.Info = info;
            this.RemoteConnection = remoteConnection;
        }

        /// <inheritdoc/>
        public virtual bool CanOpenSessions { get; private set; }

        /// <inheritdoc/>
        public virtual IRepositorySession Open(RepositorySessionInformation sessionInformation)
            => this.RemoteConnection.Open(sessionInformation);

        /// <inheritdoc/>
        public virtual ITerminology GetTerminology(AuthenticationData authenticationData)
            => this.RemoteConnection.GetTerminology(authenticationData);

        /// <inheritdoc/>
        public virtual RepositoryConnectorDeclaration Declaration
        {
            get
            {
                return this.Info.Declaration;
            }
        }

        /// <inheritdoc/>
        public virtual AuthenticationInfoCollection GetSupportedAuthentications(AuthenticationReason reason)
        {
            if (this.RemoteConnection != null)
            {
                if (!supportedAuthentications.TryGetValue(reason, out var supported))
                {
                    supported = this.RemoteConnection.GetSupportedAuthentications(reason);
                    supportedAuthentications[reason] = supported;
                }
                return supported;
            }
            return new AuthenticationInfoCollection();
        }

        /// <inheritdoc/>
        public virtual ConnectionInfo GetConnectionInfo()
            => this.Info.ConnectionInfo ?? this.RemoteConnection?.GetConnectionInfo();

        /// <inheritdoc/>
        public virtual RepositoryIcon GetConnectionIcon()
            => this.RemoteConnection?.GetConnectionIcon();
    }
}
