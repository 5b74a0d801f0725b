using System;
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
    /// <summary>
    /// Configuration for connecting to M-Files with the M-Files API.
    /// </summary>
    [DataContract]
    public class MFilesConnectionConfiguration
    {
        /// <summary>
        /// M-Files API protocol sequence i.e. "ncacn_ip_tcp" or "ncacn_np".
        /// </summary>
        [DataMember]
        [JsonConfEditor(Label = "$$MFilesConnection_Protocol__Label", HelpText = "$$MFilesConnection_Protocol__HelpText", IsRequired = true)]
        public string ProtocolSequence { get; set; }
        /// <summary>
        /// Network address, IP address in most cases.
        /// </summary>
        [DataMember]
        [JsonConfEditor(Label = "$$MFilesConnection_NetworkAddress__Label", HelpText = "$$MFilesConnection_NetworkAddress__HelpText", IsRequired = true)]
        public string NetworkAddress { get; set; }
        /// <summary>
        /// Endpoint configured for M-Files Server.
        /// </summary>
        [DataMember]
        [JsonConfEditor(Label = "$$MFilesConnection_Endpoint__Label", HelpText = "$$MFilesConnection_Endpoint__HelpText", IsRequired = true)]
        public int? Endpoint { get; set; }
        /// <summary>
        /// Encryption flag setting for M-Files Server API connection settings.
        /// </summary>
        [DataMember]
        [JsonConfEditor(Label = "$$MFilesConnection_Encrypted__Label", HelpText = "$$MFilesConnection_Encrypted__HelpText", DefaultValue = false)]
        public bool Encrypted { get; set; }

        /// <summary>
        /// Duplicates the configuration settings object.
        /// </summary>
        /// <returns>Returns a new instance with the same connection settings.</returns>
        public MFilesConnectionConfiguration Clone()
        {
            return new MFilesConnectionConfiguration()
            {
                ProtocolSequence = ProtocolSequence,
                NetworkAddress = NetworkAddress,
                Endpoint = Endpoint,
                Encrypted = Encrypted
            };
        }

        /// <summary>
        /// Checks if all significant connection configuration settings are equal to currrent configurations.
        /// </summary>
        /// <param name="settings">Settings to be compared.</param>
        /// <returns>True if all significant properties are equal.</returns>
        public virtual bool SignificantPropertiesEqual(MFilesConnectionConfiguration settings)
        {
            return settings != null
                && settings.ProtocolSequence == this.ProtocolSequence
                && string.Equals(settings.NetworkAddress, this.NetworkAddress, StringComparison.OrdinalIgnoreCase)
                && settings.Endpoint == this.Endpoint
                && settings.Encrypted == this.Encrypted;
        }
    }
}
