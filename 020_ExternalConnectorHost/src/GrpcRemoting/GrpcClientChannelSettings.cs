using System;
using MFiles.VAF.Configuration;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
	/// <summary>
	/// General network channel settings for GroundLink endpoints.
	/// </summary>
	[DataContract]
	[Serializable]
	public class GrpcClientChannelSettings
	{
		#region Channel

		/// <summary>
		/// Hostname: name, IP4/6, '*' etc..
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$GroundLinkClientChannel_NetworkAddress__Label", HelpText = "$$GroundLinkClientChannel_NetworkAddress__HelpText", IsRequired = true)]
		public string NetworkAddress { get; set; }

		/// <summary>
		/// Port number: typically 443 for secure endpoints published for Internet access, 80 for local network access, etc.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$GroundLinkClientChannel_Endpoint__Label", HelpText = "$$GroundLinkClientChannel_Endpoint__HelpText", Min = 1, Max = 65535, IsRequired = true)]
		public int? Endpoint { get; set; }

		/// <summary>
		/// Gets or sets if the channel is secure - HTTPS - or not.
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$GroundLinkClientChannel_Secure__Label", HelpText = "$$GroundLinkClientChannel_Secure__HelpText", DefaultValue = true)]
		public bool Secure { get; set; } = true;
		#endregion

		#region Authentication

		/// <summary>
		/// Gets or sets the GUID of the Vault to access.
		/// 
		/// Format: 
		/// {72110993-76BF-4E77-A72D-98F9E8B796FF}
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$GroundLinkClientChannel_VaultGuid__Label", HelpText = "$$GroundLinkClientChannel_VaultGuid__HelpText", IsRequired = true,
			RegExMask = @"^\{[0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12}\}$")]
		public string VaultGuid { get; set; }

		/// <summary>
		/// Gets or sets the shared secret in the Vault to use when authenticating.
		/// 
		/// Format: 
		/// Arbitrary, but might require escaping if passed via HTTP access.
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$GroundLinkClientChannel_SharedSecret__Label", HelpText = "$$GroundLinkClientChannel_SharedSecret__HelpText", IsRequired = true)]
		[Security(IsPassword = false)] // Is a service account password, but does not need to be hidden: it is not user account password, proper management rules apply.
		public string SharedSecret { get; set; }

		#endregion

		#region Timeouts and misc...

		/// <summary>
		/// Gets or sets the timeouts for remote calls.
		/// </summary>
		[DataMember]
		[JsonConfEditor(Label = "$$TimeoutSettings__Label", HelpText = "$$TimeoutSettings__HelpText")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public TimeoutSettings Timeouts { get; set; } = new TimeoutSettings();

		/// <summary>
		/// Reconnect attempt interval.
		/// </summary>
		/// <remarks>Interval between reconnect attempts after a failed connection or lost connection.</remarks>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$GroundLinkClientChannel_ReconnectInterval__Label", HelpText = "$$GroundLinkClientChannel_ReconnectInterval__HelpText", Min = 5, Max = 3600, DefaultValue = 60)]
		public int ReconnectIntervalSeconds { get; set; } = 60;

		/// <summary>
		/// Intervel between keep alive probes.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$GroundLinkClientChannel_KeepAlivetInterval__Label", HelpText = "$$GroundLinkClientChannel_KeepAlivetInterval__HelpText", Min = 5, Max = 3600, DefaultValue = 60)]
		public int KeepAliveIntervalSeconds { get; set; } = 60;

		/// <summary>
		/// Gets or sets the max message size sent to the server.
		/// This is mainly to workaround intermediate e.g. IIS message size limiter.
		/// </summary>
		[DataMember]
		[JsonConfIntegerEditor(Label = "$$GroundLink_MaxMessageSize__Label", HelpText = "$$GroundLink_MaxMessageSize__HelpText", ShowWhen = ".parent._children{.key == 'MaxMessageSizeToSend' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
		[Security(ChangeBy = SecurityAttribute.UserLevel.SystemAdmin)]
		public int MaxMessageSizeToSend { get; set; } = -1;

		#endregion

		#region Comparing and copying

		/// <summary>
		/// Clone this settings type instance.
		/// </summary>
		/// <returns>Clone of this settings.</returns>
		public GrpcClientChannelSettings Clone()
		{
			return new GrpcClientChannelSettings()
			{
				NetworkAddress = NetworkAddress,
				Endpoint = Endpoint,
				Secure = Secure,
				VaultGuid = VaultGuid,
				SharedSecret = SharedSecret,
				Timeouts = Timeouts?.Clone(),
				ReconnectIntervalSeconds = ReconnectIntervalSeconds,
				KeepAliveIntervalSeconds = KeepAliveIntervalSeconds,
				MaxMessageSizeToSend = MaxMessageSizeToSend
			};
		}

		/// <summary>
		/// Does the given GroundLink client connection configuration have the same &quot;significant&quot; settings as this particular
		/// client connection configuration always has.
		/// 
		/// Note: while direction agnostic equality e.g., settings.Equals(this) and this.Equals(settings) are not equivalent in general OO,
		/// they are in this level of interface i.e., local test do compare against the expected regardles of the direction of the comparison.
		/// </summary>
		/// <param name="settings">Settings to compare against.</param>
		/// <returns>true if the given settings have the same significant service connection related settings.</returns>
		public virtual bool SignificantPropertiesEqual(GrpcClientChannelSettings settings)
		{
			if (settings == null)
				return false;

			if (!string.Equals(settings.NetworkAddress, NetworkAddress, StringComparison.OrdinalIgnoreCase))
				return false;

			if (settings.Endpoint != Endpoint)
				return false;

			if (settings.Secure != Secure)
				return false;
			
			if (!string.Equals(settings.VaultGuid, VaultGuid, StringComparison.OrdinalIgnoreCase))
				return false;

			if (settings.SharedSecret != SharedSecret)
				return false;

			return true;
		}

		/// <summary>
		/// Updates the insignificant settings from the given settings.
		/// 
		/// Insignificant settings are all the applicable service settings that do not affect the service delivery;
		/// the same results are achieved regardless of the settings provided e.g., number of threads, timeouts, encryption or authentication strength and such.
		/// </summary>
		/// <param name="settings">Settings to copy from.</param>
		public virtual void UpdateInsignificantPropertiesFrom(GrpcClientChannelSettings settings)
		{
			if (settings == null)
				return;

			Timeouts = settings.Timeouts?.Clone();
			ReconnectIntervalSeconds = settings.ReconnectIntervalSeconds;
			KeepAliveIntervalSeconds = settings.KeepAliveIntervalSeconds;
			MaxMessageSizeToSend = settings.MaxMessageSizeToSend;
		}
		#endregion
	}
}
