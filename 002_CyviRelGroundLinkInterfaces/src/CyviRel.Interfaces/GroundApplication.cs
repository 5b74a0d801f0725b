#define NoTypeLibAccess

using CyviRel;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;

namespace CyviRel.GroundLink
{
    /// <summary>
    /// Contains access to a GroundLink client side application.
    /// </summary>
    [Serializable]
    public sealed class GroundApplication
        : /* Must have zero (infinite) initial lease to work, do not derive from MarshalByRefObject. */
          IGroundApplicationV1
        , IGroundApplicationV2
        , ISponsorableWrapper
    {
        /// <summary>
        /// Gets the wrapped application.
        /// </summary>
        public IGroundApplicationV1 V1 { get; private set; }

        /// <summary>
        /// Gets the wrapped application as V2, if supported.
        /// </summary>
        public IGroundApplicationV2 V2 { get; private set; }

        public GroundApplication(IGroundApplicationV1 app)
        {
            V1 = app;
            V2 = app as IGroundApplicationV2;
        }

        // Unused, because initial lease time is zero.
        #region MarshalByRefObject

        [Obsolete("RemoteRef should not be used, as implementation should have initial lease of Zero (infinite).")]
        public MarshalByRefObject GetOwner() => V1 as MarshalByRefObject;

        #endregion
        #region IGroundApplicationV1 rebrand
        /// <summary>
        /// The Cloud Agent calls this to check that the remote application is still up.
        /// </summary>
        /// <returns>Remoting ID.</returns>
        public string Ping() => V1.Ping();

        /// <summary>
        /// The cloud agent calls this on connection to retrieve information on which repositories are available in this application.
        /// </summary>
        /// <param name="operationContext">A context for the client operations.</param>
        /// <param name="serverAccess">A context for server operations.</param>
        /// <returns>Information on what repositories are exposed in this application.</returns>
        public Dictionary<RemoteServiceInfo, IRepositoryConnectorService> InitializeRemoteRepositoryServices(IOperationContext operationContext, IServerAccess serverAccess) => V1.InitializeRemoteRepositoryServices(operationContext, serverAccess);

        /// <summary>
        /// The cloud agent calls this to request a disconnect of this instance.
        /// </summary>
        public void Disconnect() => V1.Disconnect();

        /// <summary>
        /// Executes an extension method.
        /// </summary>
        /// <param name="operationContext">Access to the ongoing operation.</param>
        /// <param name="target">Extension method target.</param>
        /// <param name="instance">Instance where the extension method is executed.</param>
        /// <param name="method">Extension method identifier in the instance where is executed.</param>
        /// <param name="input">Input.</param>
        /// <returns>Output.</returns>
        /// <remarks>Client is responsible to make sure only client's permissions are used (e.g. not the service users, like the M-Files server in case of web jump).</remarks>
        public string ExecuteExtensionMethodWithAccessCheck(IOperationContext operationContext, IExtensionMethodTarget target, string instance, string method, string input) => V1.ExecuteExtensionMethodWithAccessCheck(operationContext, target, instance, method, input);

        #endregion
        #region IGroundApplicationV2 redirect to V1

        public Dictionary<RemoteServiceInfo, CyviRel.Extensibility.Applications.IService> InitializeRemoteServices(IOperationContext operationContext, IServerAccess serverAccess)
        {
            if (V2 != null && CyviRel.Common.FlaggedFeatures.Server.F1942_EOT)
                return V2.InitializeRemoteServices(operationContext, serverAccess);
            else
            {
                var t = V1.InitializeRemoteRepositoryServices(operationContext, serverAccess);
                var d = new Dictionary<RemoteServiceInfo, CyviRel.Extensibility.Applications.IService>();
                foreach (var kvp in t)
                    d.Add(kvp.Key, kvp.Value);
                return d;
            }
        }

        #endregion
    }
}
