#define NoTypeLibAccess

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CyviRel;
using CyviRel.Common.Types;

namespace CyviRel.GroundLink
{
    /// <summary>
    /// Interface for access to the Cloud Agent that is available at the vault server.
    /// </summary>
    public interface ICloudAgentV1
    {
        /// <summary>
        /// Performs a connectivity check to the Cloud Agent.
        /// </summary>
        /// <param name="clientInfo">(Optional) If a ping request is to be issued by the client, information about the client making the ping request.</param>
        /// <returns>Information about connected remote application.</returns>
        /// <remarks>This lives at the cloud agent. 1: because this is always ok to use. CC: Because this is technically sponsorable, <see cref="ISponsorableWrapper"/>.</remarks>
        CloudAgentPingResponse/*1 CC*/ Ping(GroundClientPingInfo/*CC*/ clientInfo = null);

        /// <summary>
        /// Asks for the GroundLink version.
        /// </summary>
        /// <returns>Cloud agent's current version number string.</returns>
        /// <remarks>This lives at the cloud agent. Because this is always OK to use.</remarks>
        string/*1*/ VersionRequest();

        /// <summary>
        /// The remote application requests a file download.
        /// </summary>
        /// <param name="downloadInfo">The file the remote application requests. Defines the file path.</param>
        /// <returns>The file. Or <c>null</c> if the file is not found.</returns>
        /// <remarks>This lives at the cloud agent. Because this is always OK to use.</remarks>
        BinaryResponse/*1*/ FileDownload(FileDownloadInfo/*1*/ downloadInfo);

        /// <summary>
        /// The remote application requests registering itself to the cloud agent for communication with GroundLink clients.
        /// </summary>
        /// <param name="info">Remote application identification info.</param>
        /// <param name="groundApplication">Callback to the remote application.</param>
        /// <returns>Information on executing the methods passed to the agent.</returns>
        /// <remarks>This lives at the cloud agent. Because this is always OK to use.
        /// Note: This method should block until a disconnect call is received from the remote application. This is for the reason that the connection handle from the remote application should be kept open.</remarks>
        CallInformation[]/*1*/ RegisterGroundApplication(RemoteApplicationInfo/*1*/ info, GroundApplication groundApplication);

        /// <summary>
        /// The remote application is exiting. Disconnect it from the agent.
        /// </summary>
        /// <param name="info">Remote application identification info.</param>
        /// <remarks>This lives at the cloud agent. Because this is always OK to use.</remarks>
        void/*1*/ Disconnect(RemoteApplicationInfo/*1*/ info);
    }
}
