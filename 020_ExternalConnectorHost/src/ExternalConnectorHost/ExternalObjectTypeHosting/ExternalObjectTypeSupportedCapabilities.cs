/*
 * Serializable capability set whose host-support answer comes straight from a server feature flag.
 */
using CyviRel.Common;
using CyviRel.Extensibility.Common.ServerCapabilities;
using System;

namespace CyviRel.ExternalConnectorHost.ExternalObjectTypeHosting
{
    [Serializable]
    public class ExternalObjectTypeSupportedCapabilities : ExternalObjectTypeCapabilities
    {
        /// <summary>
        /// Nothing is stored in the instance; each read of this property reads the flag again.
        /// </summary>
        public override bool HostSupportsSomething => FlaggedFeatures.Server.F1942_EOT;
    }
}
