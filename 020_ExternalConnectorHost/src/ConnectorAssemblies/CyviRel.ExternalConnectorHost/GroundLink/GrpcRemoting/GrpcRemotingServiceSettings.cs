/*
 * Holds configuration for the remoting service, serialized as a data contract and shown in the
 * configuration editor through JsonConfEditor attributes whose labels are resource keys.
 * SignificantPropertiesEqual compares the dedicated-server flag, the shared secrets and the
 * dedicated server's settings. UpdateInsignificantPropertiesFrom copies the secrets, timeouts and
 * maximum message size from another instance. Clone builds a new instance, copying nested settings
 * through their own Clone methods.
 */
using System.Runtime.Serialization;
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Validation;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    // Don't want ExternalConnectorHost to depend on GroundLink.Interfaces
    [DataContract]
    public class GrpcRemotingServiceSettings
    {
        [DataMember]
        [JsonConfEditor(Label = "$$RemotingService_UseVaultServer__Label", HelpText = "$$RemotingService_UseVaultServer__HelpText", DefaultValue = false, ShowWhen = ".parent._children{.key == 'UseDedicatedVaultServer' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        public virtual bool UseDedicatedVaultServer { get; set; }

        /// <summary>
        /// RequireWhen ties this property to DedidicatedServerVaultRequirement, so VaultServer is
        /// required only when UseDedicatedVaultServer is true.
        /// </summary>
        [DataMember]
        [JsonConfEditor(Label = "$$RemotingService_VaultServer__Label", HelpText = "$$RemotingService_VaultServer__HelpText")]
        [RequireWhen(true, typeof(DedidicatedServerVaultRequirement))]
        public virtual GrpcServerSettings VaultServer { get; set; }

        [DataMember]
        [JsonConfEditor(Label = "$$RemotingService_SharedSecrets__Label", ChildName = "$$RemotingService_SharedSecrets__ItemLabel", HelpText = "$$RemotingService_SharedSecrets__HelpText", IsRequired = true)]
        public virtual string[] SharedSecrets { get; set; }

        [DataMember]
        [JsonConfEditor(Label = "$$TimeoutSettings__Label", HelpText = "$$TimeoutSettings__HelpText")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmins)]
        public TimeoutSettings Timeouts { get; set; } = new TimeoutSettings();

        /// <summary>
        /// The default of -1 is the same no-limit value that GroundLinkMessageSender uses for
        /// maxMessageSize.
        /// </summary>
        [DataMember]
        [JsonConfIntegerEditor(Label = "$$GroundLink_MaxMessageSize__Label", HelpText = "$$GroundLink_MaxMessageSize__HelpText", ShowWhen = ".parent._children{.key == 'MaxMessageSizeToSend' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        [Security(ChangeBy = SecurityAttribute.UserLevel.VaultAdmins)]
        public int MaxMessageSizeToSend { get; set; } = -1;

        /// <summary>
        /// VaultServer and Timeouts are copied through their own Clone methods. The SharedSecrets
        /// array is assigned directly, so the clone and the original share it.
        /// </summary>
        public virtual GrpcRemotingServiceSettings Clone()
        {
            return new GrpcRemotingServiceSettings()
            {
                UseDedicatedVaultServer = UseDedicatedVaultServer,
                VaultServer = VaultServer?.Clone(),
                SharedSecrets = SharedSecrets,
                Timeouts = Timeouts?.Clone(),
                MaxMessageSizeToSend = MaxMessageSizeToSend
            };
        }

        /// <summary>
        /// Returns false for null, or when the dedicated-server flags differ. The VaultServer
        /// settings are compared only when a dedicated server is in use.
        /// </summary>
        public virtual bool SignificantPropertiesEqual(GrpcRemotingServiceSettings settings)
        {
            if (
                settings == null
                || settings.UseDedicatedVaultServer != UseDedicatedVaultServer
                )
            {
                return false;
            }

            // Null secret arrays count as empty sets, and HashSet ignores order and duplicates.
            var unencryptedStorageLocationsInMe = SharedSecrets == null ? new System.Collections.Generic.HashSet<string>() : new System.Collections.Generic.HashSet<string>(SharedSecrets);
            var unencryptedStorageLocationsInOther = settings.SharedSecrets == null ? new System.Collections.Generic.HashSet<string>() : new System.Collections.Generic.HashSet<string>(settings.SharedSecrets);

            // Only a subset is required. With this {a} and other {a,b} the check passes, but with
            // this {a,b} and other {a} it returns false.
            if (!unencryptedStorageLocationsInMe.IsSubsetOf(unencryptedStorageLocationsInOther))
                return false;

            // Same server, different secret; still okay.

            if (UseDedicatedVaultServer)
            {
                // With a dedicated server, comparison is delegated when this instance has
                // VaultServer set. If this one is null and the other is not, the result is false;
                // if both are null, it falls through to true.
                if (VaultServer != null)
                {
                    return VaultServer.SignificantPropertiesEqual(settings.VaultServer);
                }
                else if (settings.VaultServer != null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// A null argument is ignored. The secret array is copied with Array.Clone, so later edits
        /// to the source array do not reach this instance.
        /// </summary>
        public virtual void UpdateInsignificantPropertiesFrom(GrpcRemotingServiceSettings settings)
        {
            if (settings == null)
                return;

            SharedSecrets = (string[])settings.SharedSecrets?.Clone();
            Timeouts = settings.Timeouts?.Clone();
            MaxMessageSizeToSend = settings.MaxMessageSizeToSend;
        }

        /// <summary>
        /// Supplies the condition for RequireWhen. IsRequired is true only for a
        /// GrpcRemotingServiceSettings with UseDedicatedVaultServer set, and false for any other
        /// object or null. JsPath expresses the same condition for the editor.
        /// </summary>
        public class DedidicatedServerVaultRequirement
            : IConditionalRequirement
        {
            public string Description => string.Format(Strings.GroundLink_DedicatedVaultServer_RequiredIssue, Strings.RemotingService_UseVaultServer__Label);
            public string JsPath => ".parent._children{.key == 'UseDedicatedVaultServer' && .value === true }";

            public bool IsRequired(object conf)
            {
                return (conf as GrpcRemotingServiceSettings)?.UseDedicatedVaultServer == true;
            }
        }
    }
}
