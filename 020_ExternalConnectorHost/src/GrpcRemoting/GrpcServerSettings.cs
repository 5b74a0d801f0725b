using System;
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// GroundLink host service (gRPC channel server) configuration type.
	/// </summary>
	public class GrpcServerSettings
	{
		/// <summary>
		/// Host name of the service; a wildcard '*' for any, 'localhost' for local loopback address only, etc.
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$RemotingServer_Host__Label", HelpText = "$$RemotingServer_Host__HelpText", IsRequired = true)]
		public virtual string Host { get; set; }

		/// <summary>
		/// Port number to user; 443 would be Web service default for HTTPS.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$RemotingServer_Endpoint__Label", HelpText = "$$RemotingServer_Endpoint__HelpText", Min = 1, Max = 65535, DefaultValue = 443)]
		public virtual int Endpoint { get; set; } = 443;

		/// <summary>
		/// Create a clone of significant properties.	
		/// </summary>
		/// <returns></returns>
		public virtual GrpcServerSettings Clone()
		{
			return new GrpcServerSettings()
			{
				Host = Host,
				Endpoint = Endpoint
			};
		}

		/// <summary>
		/// Gets if two configurations have the same significant properties.
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		public virtual bool SignificantPropertiesEqual(GrpcServerSettings settings)
		{
			if (settings == null)
				return false;

			if (!string.Equals(settings.Host, Host, StringComparison.OrdinalIgnoreCase))
				return false;

			if (settings.Endpoint != Endpoint)
				return false;

			return true;
		}
	}
}
