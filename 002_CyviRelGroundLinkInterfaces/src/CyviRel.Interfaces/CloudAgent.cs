#define NoTypeLibAccess

using CyviRel;
using CyviRel.Common.Types;
using System;
using System.Linq;
using System.Security.AccessControl;

namespace CyviRel.GroundLink
{
    /// <summary>
    /// Interface for access to the Cloud Agent that is available at the vault server.
    /// </summary>
    [Serializable]
    public sealed class CloudAgent
        : /* Must have zero (infinite) initial lease to work, do not derive from MarshalByRefObject. */
          ICloudAgentV1
        , ISponsorableWrapper
    {
        /// <summary>
        /// Gets the wrapped cloud agent.
        /// </summary>
        public ICloudAgentV1 V1 { get; private set; }

        public CloudAgent(ICloudAgentV1 agent)
        {
            V1 = agent;
        }

        // Unused, because initial lease time is zero.
        #region MarshalByRefObject

        [Obsolete("RemoteRef should not be used, as implementation should have initial lease of Zero (infinite).")]
        public MarshalByRefObject GetOwner() => V1 as MarshalByRefObject;

        #endregion
        #region ICloudAgentV1 rebrand

        /// <summary>
        /// Performs a connectivity check to the Cloud Agent.
        /// </summary>
        /// <param name="clientInfo">(Optional) If a ping request is to be issued by the client, information about the client making the ping request.</param>
        /// <returns>Information about connected remote applications.</returns>
        public CloudAgentPingResponse Ping(GroundClientPingInfo clientInfo = null) => V1.Ping(clientInfo);

        /// <summary>
        /// Asks for the GroundLink version.
        /// </summary>
        /// <returns>Cloud agent's current version number string.</returns>
        public string VersionRequest() => V1.VersionRequest();

        /// <summary>
        /// The remote application requests a file download.
        /// </summary>
        /// <param name="downloadInfo">The file the remote application requests. Defines the file path.</param>
        /// <returns>The file. Or <c>null</c> if the file is not found.</returns>
        public BinaryResponse FileDownload(FileDownloadInfo downloadInfo) => V1.FileDownload(downloadInfo);

        /// <summary>
        /// The remote application requests registering itself to the cloud agent for communication with GroundLink clients.
        /// </summary>
        /// <param name="info">Remote application identification info.</param>
        /// <param name="groundApplication">Callback to the remote application.</param>
        /// <returns>Information on executing methods passed to the agent.</returns>
        /// <remarks>Note that this method should block until a disconnect call is received from the remote application. 
        /// This is for the reason that the connection handle from the remote application should be kept open.</remarks>
        public CallInformation[] RegisterGroundApplication(RemoteApplicationInfo info, GroundApplication groundApplication)
            => V1.RegisterGroundApplication(info, groundApplication);

        /// <summary>
        /// The remote application is exiting. Disconnect it from the agent.
        /// </summary>
        /// <param name="info">Remote application identification info.</param>
        public void Disconnect(RemoteApplicationInfo info) => V1.Disconnect(info);
        #endregion
    }
}
