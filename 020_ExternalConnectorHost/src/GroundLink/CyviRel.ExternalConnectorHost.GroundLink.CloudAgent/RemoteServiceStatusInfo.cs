/*
 * Carries the status of one remote service, with its vault and connections, for dashboards, admin
 * commands and JSON output.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    [DataContract]
    public class RemoteServiceStatusInfo
    {
        [DataMember]
        public string ApplicationName { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string Publisher { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public System.Guid Guid { get; set; }
        [DataMember]
        public System.Guid RemoteGuid { get; set; }
        [DataMember]
        public System.Guid VaultGuid { get; set; }
        [DataMember]
        public string VaultName { get; set; }
        [DataMember]
        public bool IsConnected { get; set; }
        [DataMember]
        public bool IsForgettable { get; set; }
        /// <summary>
        /// Starts as an empty list, so Count can be read without a null check unless the list is
        /// replaced with null.
        /// </summary>
        [DataMember]
        public List<RemoteConnectionStatusInfo> Connections { get; set; } = new List<RemoteConnectionStatusInfo>();
        /// <summary>
        /// Without DataMember it stays out of the data contract; GenerateVaultSubDomainDefinitions
        /// reads it directly.
        /// </summary>
        public string DomainDefinition { get; set; }

        /// <summary>
        /// Builds a new RemoteVaultInfo from VaultGuid and VaultName only.
        /// </summary>
        public CyviRel.GroundLink.RemoteVaultInfo GetVaultInfo()
        {
            return new CyviRel.GroundLink.RemoteVaultInfo
            {
                Guid = this.VaultGuid,
                Name = this.VaultName
            };
        }
    }
}
