/*
 * Reads connection capabilities. A MaxMessageSize of -1 means no limit, and split-message support
 * and local sponsorship are signalled by the presence of their header keys whatever their values.
 * Null Headers means neither capability is present.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    public static class GrpcRemotingConnectionExtensionMethods
    {
        public static bool HasMessageSizeLimit(this IGrpcRemotingConnection connection)
        {
            return connection.MaxMessageSize != -1;
        }

        public static bool SupportsSplitMessages(this IGrpcRemotingConnection connection)
        {
            return connection.Headers != null
                && connection.Headers.ContainsKey(CustomHeaders.SplitMessageSupport);
        }

        public static bool SponsorsLocally(this IGrpcRemotingConnection connection)
        {
            return connection.Headers != null
                && connection.Headers.ContainsKey(CustomHeaders.LocalSponsorship);
        }
    }
}
