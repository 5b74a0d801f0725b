#define NoTypeLibAccess

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CyviRel;
using CyviRel.Extensibility.Applications;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.GroundLink
{
    /// <summary>
    /// Contains access to a GroundLink client side application.
    /// </summary>
    public interface IGroundApplicationV1
    {
        /// <summary>
        /// The Cloud Agent calls this to check that the remote application is still up.
        /// </summary>
        /// <returns>Remoting ID.</returns>
        string/*1*/ Ping();

        /// <summary>
        /// The cloud agent calls this on connection to retrieve information on which repositories are available in this application.
        /// </summary>
        /// <param name="operationContext">A context for the client operations.</param>
        /// <param name="serverAccess">A context for server operations.</param>
        /// <returns>Information on what repository services are exposed in this application.</returns>
        Dictionary<RemoteServiceInfo, IRepositoryConnectorService/*1*/> InitializeRemoteRepositoryServices(IOperationContext/*CC*/ operationContext, IServerAccess/*CC*/ serverAccess);

        /// <summary>
        /// The cloud agent calls this to request a disconnect of this instance.
        /// </summary>
        [System.Runtime.Remoting.Messaging.OneWay]
        void/*1*/ Disconnect();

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
        string/*1*/ ExecuteExtensionMethodWithAccessCheck(IOperationContext/*CC*/ operationContext, IExtensionMethodTarget/*1*/ target, string/*1*/ instance, string/*1*/ method, string/*1*/ input);
    }

    [Obsolete]
    public interface ISponsorableWrapper
    {
        MarshalByRefObject GetOwner();
    }

    public interface IGroundApplicationV2
    {
        /// <summary>
        /// The cloud agent calls this on connection to retrieve information on which kinds of services are available in this application.
        /// </summary>
        /// <param name="operationContext">A context for the client operations.</param>
        /// <param name="serverAccess">A context for server operations.</param>
        /// <returns>Information on what services are exposed in this application.</returns>
        Dictionary<RemoteServiceInfo, CyviRel.Extensibility.Applications.IService/*1*/> InitializeRemoteServices(IOperationContext/*CC*/ operationContext, IServerAccess/*CC*/ serverAccess);
    }

    public interface IGroundExternalObjectTypes
    {
        /// <summary>
        /// The cloud agent calls this on connection to retrieve information on which external object types are available in this application.
        /// </summary>
        /// <param name="operationContext">A context for the client operations.</param>
        /// <param name="serverAccess">A context for server operations.</param>
        /// <returns>Information on what external object types are exposed in this application.</returns>
        [Obsolete("Use IGroundApplicationV2.InitializeRemoteServices() instead.")]
        Dictionary<RemoteServiceInfo, IExternalObjectTypeService/*1*/> InitializeRemoteObjectTypeServices(IOperationContext/*CC*/ operationContext, IServerAccess/*CC*/ serverAccess);
    }
}
