/*
 * A record that describes one remote connection: GUIDs for the vault, application, service and
 * remote service, a string id, a duplicate flag, and optional connector or object-type
 * declarations.
 */
#define NoTypeLibAccess

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CyviRel;
using System.Runtime.Serialization;
using CyviRel.Extensibility.ExternalObjectTypes;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.GroundLink
{
    [Serializable]
    [DataContract]
    public class RemoteConnectionInfo
    {
        [DataMember]
        public Guid VaultGuid { get; set; }

        [DataMember]
        public Guid ApplicationGuid { get; set; }

        [DataMember]
        public Guid ServiceGuid { get; set; }

        [DataMember]
        public Guid RemoteServiceGuid { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool Duplicate { get; set; }

        [DataMember]
        public SerializableRepositoryConnectorDeclaration Declaration { get; set; }

        [DataMember]
        public ConnectionInfo ConnectionInfo { get; set; }

        [DataMember]
        public SerializableExternalObjectTypeDeclaration ObjectTypeDeclaration { get; set; }

        /// <summary>
        /// Falls back from the connector's display name to the object type's display name, then to
        /// Id. A null declaration or null name moves to the next choice, so with only
        /// ObjectTypeDeclaration named "Orders", Name is "Orders". It has no DataMember and is not
        /// stored.
        /// </summary>
        public string Name => Declaration?.DisplayName ?? ObjectTypeDeclaration?.DisplayName ?? Id;
    }
}
