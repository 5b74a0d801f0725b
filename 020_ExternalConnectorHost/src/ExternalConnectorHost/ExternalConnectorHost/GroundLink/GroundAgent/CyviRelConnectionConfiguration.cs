using System;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
	/// <summary>
	/// Connection to the cloud vault server over the server's own endpoint.
	/// </summary>
	[DataContract]
	[Serializable]
	public class CyviRelConnectionConfiguration
	{
		/// <summary>
		/// Protocol sequence, e.g. "grpc" or "ncacn_ip_tcp".
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$CyviRelConnection_Protocol__Label", HelpText = "$$CyviRelConnection_Protocol__HelpText", DefaultValue = "grpc")]
		public string ProtocolSequence { get; set; } = "grpc";

		/// <summary>
		/// Host name or address of the server.
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$CyviRelConnection_NetworkAddress__Label", HelpText = "$$CyviRelConnection_NetworkAddress__HelpText", IsRequired = true)]
		public string NetworkAddress { get; set; }

		/// <summary>
		/// Port of the server.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$CyviRelConnection_Endpoint__Label", HelpText = "$$CyviRelConnection_Endpoint__HelpText", Min = 1, Max = 65535)]
		public int? Endpoint { get; set; }

		/// <summary>
		/// Whether the connection is encrypted.
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$CyviRelConnection_Encrypted__Label", HelpText = "$$CyviRelConnection_Encrypted__HelpText", DefaultValue = true)]
		public bool Encrypted { get; set; } = true;

		/// <summary>
		/// Clone this settings type instance.
		/// </summary>
		public CyviRelConnectionConfiguration Clone()
			=> (CyviRelConnectionConfiguration)this.MemberwiseClone();

		/// <summary>
		/// Whether the given configuration connects to the same server in the same way.
		/// </summary>
		public virtual bool SignificantPropertiesEqual(CyviRelConnectionConfiguration settings)
			=> settings != null
				&& string.Equals(settings.ProtocolSequence, ProtocolSequence, StringComparison.OrdinalIgnoreCase)
				&& string.Equals(settings.NetworkAddress, NetworkAddress, StringComparison.OrdinalIgnoreCase)
				&& settings.Endpoint == Endpoint
				&& settings.Encrypted == Encrypted;
	}
}
