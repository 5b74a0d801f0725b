/*
 * Reports the host's intelligence service capabilities: typed value suggestions are always
 * accepted, and metadata result caching follows a server feature flag read on each access.
 */
using System;
using CyviRel.Extensibility.Common.ServerCapabilities;

namespace CyviRel.ExternalConnectorHost.IntelligenceServiceHosting
{
    [Serializable]
    public class IntelligenceServiceSupportedCapabilities : IntelligenceServiceCapabilities
    {
        public override bool HostAcceptsTypedValueSuggestions => true;

        public override bool HostSupportsMetadataResultCache
        {
            get
            {
                return CyviRel.Common.FlaggedFeatures.Server.MetadataResultsCache;
            }
        }
    }
}
