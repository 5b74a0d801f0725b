/*
 * Overrides two connector capabilities for this host: it always reports that the host can report
 * connection status, and it enables crawler display data only when the matching server feature
 * flag is on.
 */
using CyviRel.Extensibility.Common.ServerCapabilities;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// This is an explicit subset of <see cref="RepositoryConnectorCapabilities"/>.
    /// </summary>
    [System.Serializable]
    public class RepositoryConnectorSupportedCapabilities : RepositoryConnectorCapabilities
    {
        public override bool HostCanReportConnectionStatus
        {
            get
            {
                return true;
            }
        }

        public override bool CrawlerDisplayData
        {
            get
            {
                return CyviRel.Common.FlaggedFeatures.Server.RepositoryHostCrawlerDisplayData;
            }
        }
    }
}
