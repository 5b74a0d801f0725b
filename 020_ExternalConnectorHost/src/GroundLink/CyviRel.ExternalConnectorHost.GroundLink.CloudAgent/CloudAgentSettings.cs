/*
 * Holds the cloud agent's settings as a data contract whose attributes also describe the admin
 * configuration editor: labels, help text, defaults, ranges and when fields are shown.
 * CloudAgentService keeps one instance and hands out copies made by Clone.
 * SignificantPropertiesEqual compares two instances on the enabled flag and, when enabled, on the
 * service settings only.
 */
using MFiles.VAF.Configuration;
using CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting;
using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.GroundLink.CloudAgent
{
    [Serializable]
    [DataContract]
    public class CloudAgentSettings
    {
        [DataMember]
        [JsonConfEditor( Label = "$$CloudAgent_Enabled__Label", HelpText = "$$CloudAgent_Enabled__HelpText", DefaultValue = false)]
        public virtual bool Enabled { get; set; } = false;

        [DataMember]
        [JsonConfEditor( Label = "$$CloudAgent_Debug__Label", HelpText = "$$CloudAgent_Debug__HelpText", ShowWhen = ".parent._children{.key == 'Debug' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        public virtual bool Debug { get; set; } = false;

        [DataMember]
        [JsonConfEditor( Label = "$$CloudAgent_Service__Label", HelpText = "$$CloudAgent_Service__HelpText", Options = "{ \"autoExpand\": true }", IsRequired = true)]
        public GrpcRemotingServiceSettings Service { get; set; } = new GrpcRemotingServiceSettings() ;

        /// <summary>
        /// The editor limits the value to 0 through 60 with default 5, matching the initializer.
        /// </summary>
        [DataMember]
        [JsonConfIntegerEditor( Label = "$$CloudAgent_ReinitDelay__Label", HelpText = "$$CloudAgent_ReinitDelay__HelpText", DefaultValue = 5, Min = 0, Max = 60, ShowWhen = ".parent._children{.key == 'ReinitializationDelaySeconds' && ( .value || .value === '' || .value === false || .value === 0 || .value.length === 0 ) }")]
        public virtual int ReinitializationDelaySeconds { get; set; } = 5;

        /// <summary>
        /// The editor limits the value to 5 through 3600 with default 60, matching the initializer.
        /// </summary>
        [DataMember]
        [JsonConfIntegerEditor( Label = "$$CloudAgent_KeepAlive__Label", HelpText = "$$CloudAgent_KeepAlive__HelpText", DefaultValue = 60, Min = 5, Max = 3600)]
        public virtual int KeepAliveIntervalSeconds { get; set; } = 60;

        /// <summary>
        /// The Security attribute lets only administrators change the trace options.
        /// </summary>
        [DataMember]
        [JsonConfEditor( Label = "$$GroundLink_TraceOptions__Label", HelpText = "$$GroundLink_TraceOptions__HelpText")]
        [Security(ChangeBy = MFiles.VAF.Configuration.SecurityAttribute.UserLevel.Administrator)]
        public virtual GroundLinkTraceOptions TraceOptions { get; set; } = new GroundLinkTraceOptions();

        /// <summary>
        /// Scalar values are copied; Service and TraceOptions are copied through their own Clone,
        /// and a null one stays null.
        /// </summary>
        public virtual CloudAgentSettings Clone()
        {
            return new CloudAgentSettings
            {
                Enabled = this.Enabled,
                Service = this.Service?.Clone(),
                ReinitializationDelaySeconds = this.ReinitializationDelaySeconds,
                KeepAliveIntervalSeconds = this.KeepAliveIntervalSeconds,
                Debug = this.Debug,
                TraceOptions = this.TraceOptions?.Clone()
            };
        }

        /// <summary>
        /// Returns false for null or a different Enabled value. When both are disabled they count
        /// as equal whatever else differs; when enabled the result rests on Service alone, two null
        /// services counting as equal. Debug, the delays and TraceOptions never take part, so two
        /// enabled settings differing only in KeepAliveIntervalSeconds compare equal.
        /// </summary>
        public virtual bool SignificantPropertiesEqual(CloudAgentSettings settings)
        {
            if (settings == null || settings.Enabled != this.Enabled) return false;
            if (this.Enabled)
            {
                if (this.Service != null)
                    return this.Service.SignificantPropertiesEqual(settings.Service);
                else if (settings.Service != null)
                    return false;
            }

            return true;
        }
    }
}
