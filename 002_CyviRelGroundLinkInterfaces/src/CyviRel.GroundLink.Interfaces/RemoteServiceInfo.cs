#define NoTypeLibAccess

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CyviRel;
using System.Linq;
using CyviRel.Extensibility.ExternalRepositories;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalObjectTypes;
using Newtonsoft.Json;

namespace CyviRel.GroundLink
{
    /// <summary>
    /// Contains information about a remote service.
    /// </summary>
    [Serializable]
    [DataContract]
    public class RemoteServiceInfo
        : IEquatable<RemoteServiceInfo>
    {

        /// <summary>
        /// Identifies the vault that the service is used in.
        /// </summary>
        [DataMember]
        public Guid VaultGuid { get; set; }

        /// <summary>
        /// Contains the name of the vault.
        /// </summary>
        [DataMember]
        public string VaultName { get; set; }

        /// <summary>
        /// Identifies the application that the service is used with.
        /// </summary>
        [DataMember]
        public Guid ApplicationGuid { get; set; }

        /// <summary>
        /// Contains the name of the application.
        /// </summary>
        [DataMember]
        public string ApplicationName { get; set; }

        /// <summary>
        /// Contains a service version number.
        /// </summary>
        [DataMember]
        public string Version { get; set; }

        /// <summary>
        /// Contains a service description.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Contains the name of the publisher.
        /// </summary>
        [DataMember]
        public string Publisher { get; set; }

        /// <summary>
        /// Identifies the service.
        /// </summary>
        [DataMember]
        public Guid Guid { get; set; }

        /// <summary>
        /// Identifies the remote service.
        /// </summary>
        [DataMember]
        public Guid RemoteGuid { get; set; }

        /// <summary>
        /// The service name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// A targeting definition for this service in the other direction.
        /// </summary>
        /// <remarks>If missing or not specifying a targeting for eventRelay, it will be duplicated from this side.</remarks>
        [DataMember]
        public string DomainDefinition { get; set; }

        /// <summary>
        /// Identifies the service type.
        /// </summary>
        [DataMember]
        public ServiceType ServiceType { get; set; }

        /// <summary>
        /// Contains the repository connections.
        /// </summary>
        /// <remarks>Use <see cref="AddConnection"/> to safely call this.</remarks>
        [IgnoreDataMember]
        public List<Tuple<string, IRepositoryConnection>> Connections { get; set; } = new List<Tuple<string, IRepositoryConnection>>();

        /// <summary>
        /// Contains the remote external object type connections.
        /// </summary>
        /// <remarks>Use <see cref="AddEotConnection"/> to safely call this.</remarks>
        [IgnoreDataMember]
        public List<Tuple<string, IExternalObjectTypeConnection>> EotConnections { get; set; } = new List<Tuple<string, IExternalObjectTypeConnection>>();

        /// <summary>
        /// Add a repository connection.
        /// </summary>
        /// <param name="connectionInfo">Information about the connection.</param>
        /// <param name="connection">The connection instance.</param>
        public void AddConnection(RemoteConnectionInfo connectionInfo, IRepositoryConnection connection)
        {
            if (Connections == null)
                Connections = new List<Tuple<string, IRepositoryConnection>>();
            var connectionInfoAsString = JsonConvert.SerializeObject(connectionInfo);
            Connections
                .Add(
                    new Tuple<string, IRepositoryConnection>(
                        connectionInfoAsString,
                        connection
                    )
                );
        }

        /// <summary>
        /// Gets the connections contained by this service.
        /// </summary>
        /// <returns>Connections.</returns>
        public IEnumerable<Tuple<RemoteConnectionInfo, IRepositoryConnection>> GetConnections()
        {
            if (Connections == null)
                yield break;
            foreach (var tuple in Connections)
            {
                var connectionInfo = JsonConvert.DeserializeObject<RemoteConnectionInfo>(tuple.Item1);
                yield return new Tuple<RemoteConnectionInfo, IRepositoryConnection>(connectionInfo, tuple.Item2);
            }
        }

        public void ClearRemoteConnectionReferences()
        {
            for (int i = 0; i < Connections.Count; i++)
            {
                var t = Connections[i];
                Connections[i] = new Tuple<string, IRepositoryConnection>(t.Item1, null);
            }
        }

        /// <summary>
        /// Add an external object type connection.
        /// </summary>
        /// <param name="connectionInfo">Information about the connection.</param>
        /// <param name="connection">The connection instance.</param>
        public void AddEotConnection(RemoteConnectionInfo connectionInfo, IExternalObjectTypeConnection connection)
        {
            if (EotConnections == null)
                EotConnections = new List<Tuple<string, IExternalObjectTypeConnection>>();
            var connectionInfoAsString = JsonConvert.SerializeObject(connectionInfo);
            EotConnections
                .Add(
                    new Tuple<string, IExternalObjectTypeConnection>(
                        connectionInfoAsString,
                        connection
                    )
                );
        }

        /// <summary>
        /// Gets the external object type connections contained by this service.
        /// </summary>
        /// <returns>Connections.</returns>
        public IEnumerable<Tuple<RemoteConnectionInfo, IExternalObjectTypeConnection>> GetEotConnections()
        {
            if (EotConnections == null)
                yield break;
            foreach (var tuple in EotConnections)
            {
                var connectionInfo = JsonConvert.DeserializeObject<RemoteConnectionInfo>(tuple.Item1);
                yield return new Tuple<RemoteConnectionInfo, IExternalObjectTypeConnection>(connectionInfo, tuple.Item2);
            }
        }

        public void ClearRemoteEotConnectionReferences()
        {
            for (int i = 0; i < EotConnections.Count; ++i)
            {
                var t = EotConnections[i];
                EotConnections[i] = new Tuple<string, IExternalObjectTypeConnection>(t.Item1, null);
            }
        }

        /// <summary>
        /// Returns a default domain definition key to use in the targeting.
        /// </summary>
        /// <returns>Key.</returns>
        public string GetDefaultDomainDefinitionKey()
        {
            return ApplicationGuid.ToString("N") + "." + Guid.ToString("N");
        }

        #region IEquatable

        /// <summary>
        /// Indicate whether another service info represents the same remote service as this one.
        /// </summary>
        /// <param name="other">The service to compare to this one.</param>
        /// <returns>Whether the services represent the same thing or not.</returns>
        public bool Equals(RemoteServiceInfo other)
        {
            if (other == null)
                return false;
            return this.VaultGuid == other.VaultGuid && this.Guid == other.Guid;
        }

        #region object overrides

        /// <summary>
        /// Returns whether object equals this one.
        /// </summary>
        /// <param name="obj">Object to compare to.</param>
        /// <returns>Whether equal.</returns>
        public override bool Equals(object obj)
        {
            var other = obj as RemoteServiceInfo;
            return other != null && Equals(other);
        }

        /// <summary>
        /// Returns a hash code value for this instance.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode() => $"{VaultGuid}{Guid}".GetHashCode();

        #endregion
        #endregion

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>Cloned instance.</returns>
        public RemoteServiceInfo Clone()
        {
            return new RemoteServiceInfo()
            {
                VaultGuid = this.VaultGuid,
                VaultName = this.VaultName,
                ApplicationGuid = this.ApplicationGuid,
                ApplicationName = this.ApplicationName,
                Guid = this.Guid,
                Name = this.Name,
                RemoteGuid = this.RemoteGuid,
                ServiceType = this.ServiceType,
                Connections = this.Connections.Select(t => t).ToList(),
            };
        }
    }
}
