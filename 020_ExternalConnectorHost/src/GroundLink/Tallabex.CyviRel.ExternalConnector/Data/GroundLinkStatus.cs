using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Serialization;

using CyviRel.ExternalConnectorHost.GroundLink.GroundAgent;
using CyviRel.Extensibility.Applications;

namespace CyviRel.ExternalConnectorHost.GroundLink
{
    [Serializable]
    [DataContract]
    public class GroundLinkConnectionStatusInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool CanConnect { get; set; }

        [DataMember]
        public bool HasStagedConfig { get; set; }
    }

    [DataContract]
    public class GroundLinkStatusInfo : ApplicationExtension
    {
        private GroundLinkRemotingClient client;

        public override void RegisterTracker(IApplicationExtensionTracker tracker)
        {
            throw new NotImplementedException();
        }

        public override void UnregisterTracker(IApplicationExtensionTracker tracker)
        {
            throw new NotImplementedException();
        }

        [DataMember]
        public GroundLinkStatusFlags Flags { get; set; }

        /// <summary>
        /// Name given by user
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// GUID of the process
        /// </summary>
        [DataMember]
        public System.Guid Guid { get; set; }

        [DataMember]
        public Dictionary<string, GroundLinkConnectionStatusInfo> Connections { get; set; } = new Dictionary<string, GroundLinkConnectionStatusInfo>();

        /// <summary>
        /// Current remoting/server errors.
        /// </summary>
        [DataMember]
        public List<string> Errors { get; set; }

        /// <summary>
        /// Local license error.
        /// </summary>
        [DataMember]
        public string LicenseError { get; set; }

        /// <summary>
        /// Error returned by remote operations, usually license error.
        /// </summary>
        [DataMember]
        public string RemoteLicenseError { get; set; }

        /// <summary>
        /// Connected vault.
        /// </summary>
        [DataMember]
        public string VaultName { get; set; }

        /// <summary>
        /// Connected vault GUID.
        /// </summary>
        [DataMember]
        public string VaultGuid { get; set; }

        /// <summary>
        /// Remoting connection is initialized.
        /// </summary>
        public bool CanConnect => client.IsRunning;

        // Remoting connection is initialized & remote serve is online
        public bool IsConnected => client.IsConnected;
        /// <summary>
        /// The time the client most recently disconnected from remote server (UTC).
        /// </summary>
        [DataMember]
        public DateTime TimeOfDisconnect => client.TimeOfDisconnect;

        /// <summary>
        /// Time the client most recently tried to connect remote server (UTC).
        /// </summary>
        [DataMember]
        public DateTime TimeOfConnectTry => client.TimeOfConnectTry;

        /// <summary>
        /// Last error in connection or null if no error has occurred.
        /// </summary>
        [DataMember]
        public string LastConnectionError => client.LastError;

        public GroundLinkStatusInfo(GroundLinkRemotingClient client)
        {
            if(client == null)
                throw new ArgumentNullException(nameof(client));

            this.client = client;
        }

        public void SetConnection(string instance, string displayName = null, bool? isValid = null, bool? hasStaged = null)
        {
            if (!Connections.ContainsKey(instance))
            {
                Connections.Add(instance, new GroundLinkConnectionStatusInfo());
            }

            if (displayName != null)
            {
                Connections[instance].Name = displayName;
            }

            if (isValid.HasValue)
            {
                Connections[instance].CanConnect = isValid == true;
            }

            if (hasStaged.HasValue)
            {
                Connections[instance].HasStagedConfig = hasStaged == true;
            }
        }

        public bool HasFlag(GroundLinkStatusFlags flag)
        {
            return (Flags & flag) == flag;
        }
    }
}
