/*
 * Holds the ground agent's configuration as a data contract edited through the VAF JSON
 * configuration editor, and turns it into connection settings. GetConnectionSettings uses
 * CloudVault when it is set and otherwise derives a gRPC connection from Channel. Clone copies the
 * settings, cloning the nested objects. SignificantPropertiesEqual compares Enabled, Channel and
 * CloudVault. UpdateInsignificantPropertiesFrom copies the password, trace options and Channel's
 * own minor fields, so the members fall into a compared group and a copied group.
 */
using System;
using System.Diagnostics;
using MFiles.VAF.Configuration;
using CyviRel.Extensibility;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using MFilesAPI;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using MFiles.VAF;

namespace CyviRel.ExternalConnectorHost.GroundLink.GroundAgent
{
	/// <summary>
	/// Vault Application framework settings type definition.
	/// </summary>
	[Serializable]
	[DataContract]
	public class GroundAgentSettings
	{
		[DataMember]
		[JsonConfEditor(Label = "$$GroundAgent_Enabled__Label", HelpText = "$$GroundAgent_Enabled__HelpText", DefaultValue = false)]
		public bool Enabled { get; set; } = false;

		[DataMember]
		[Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmin, IsPassword = true)]
		[JsonConfEditor(Label = "$$GroundAgent_Password__Label", HelpText = "$$GroundAgent_Password__HelpText", IsRequired = true)]
		public string ConfigurationPassword { get; set; }

		[DataMember]
		[JsonConfEditor(Label = "$$GroundAgent_Channel__Label", HelpText = "$$GroundAgent_Channel__HelpText", IsRequired = true)]
		public GrpcClientChannelSettings Channel { get; set; } = new GrpcClientChannelSettings();

		[DataMember]
		[JsonConfEditor(
			Label = "$$GroundAgent_CloudVault__Label", HelpText = "$$GroundAgent_CloudVault__HelpText",
			ShowWhen = ".parent._children{.key == 'CloudVault' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }"
		)]
		public CyviRelConnectionConfiguration CloudVault { get; set; } = null;

		public CyviRel.GroundLink.CyviRelConnectionSettings GetConnectionSettings()
		{
			var connectionSettings = new CyviRel.GroundLink.CyviRelConnectionSettings();
			if (this.CloudVault != null)
			{
				connectionSettings.ProtocolSequence = this.CloudVault.ProtocolSequence;
				connectionSettings.NetworkAddress = this.CloudVault.NetworkAddress;
				// A missing endpoint becomes 0.
				connectionSettings.Endpoint = this.CloudVault.Endpoint ?? 0;
				connectionSettings.Encrypted = this.CloudVault.Encrypted;
			}
			else
			{
				// With no CloudVault, the protocol is fixed to "grpc" and encryption follows
				// Channel.Secure.
				connectionSettings.ProtocolSequence = "grpc";
				connectionSettings.NetworkAddress = this.Channel.NetworkAddress;
				connectionSettings.Endpoint = this.Channel.Endpoint ?? 0;
				connectionSettings.Encrypted = this.Channel.Secure;
			}
			return connectionSettings;
		}

		public GroundAgentSettings Clone()
		{
			return new GroundAgentSettings
			{
				Enabled = this.Enabled,
				ConfigurationPassword = this.ConfigurationPassword,
				Channel = this.Channel.Clone(),
				CloudVault = this.CloudVault?.Clone(),
				TraceOptions = this.TraceOptions?.Clone()
			};
		}

		public virtual bool SignificantPropertiesEqual(GroundAgentSettings settings)
		{
			// A null argument yields null on the left, which never equals a bool, so null is never
			// reported as equal. Null on both sides counts as equal for Channel and CloudVault.
			// Otherwise the argument's object does the comparison.
			if (settings?.Enabled != this.Enabled)
				return false;
			else if (settings.Channel == null && this.Channel != null || settings.Channel != null && !settings.Channel.SignificantPropertiesEqual(Channel))
				return false;
			else if (settings.CloudVault == null && this.CloudVault != null || settings.CloudVault != null && !settings.CloudVault.SignificantPropertiesEqual(CloudVault))
				return false;
			else
				return true;
		}

		public virtual void UpdateInsignificantPropertiesFrom(GroundAgentSettings settings)
		{
			if (settings == null)
				return;

			// The password is not part of SignificantPropertiesEqual, so it is copied across here
			// instead.
			this.ConfigurationPassword = settings.ConfigurationPassword;
			this.Channel?.UpdateInsignificantPropertiesFrom(settings.Channel);
			// Cloned so the two settings objects do not share one trace options instance; a null
			// source sets null.
			this.TraceOptions = settings.TraceOptions?.Clone();
		}

		/// <summary>
		/// Tracing options.
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$GroundLink_TraceOptions__Label", HelpText = "$$GroundLink_TraceOptions__HelpText")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public virtual GroundLinkTraceOptions TraceOptions { get; set; } = new GroundLinkTraceOptions();

	}

}
