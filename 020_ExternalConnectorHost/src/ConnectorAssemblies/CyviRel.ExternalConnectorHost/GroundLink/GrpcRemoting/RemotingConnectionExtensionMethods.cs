using System.Collections.Generic;
using Grpc.Core;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    public static class CustomHeaders
    {
        public const string TargetVault = "cyvirel-groundlink-vault";
        public const string TargetService = "cyvirel-groundlink-service";
        public const string RemotingServerId = "cyvirel-remoting-server-id";
        public const string SharedKey = "cyvirel-groundlink-sharedkey";
        public const string MaxMessageSize = "cyvirel-max-message-size";

        // The assumption is that a connection sends back the same headers that is established it. So, when I receive the response of the
        // connection request, I can tell if the remote connection supports splitting messages. And the assumption is that it only handles
        // incomming messages, so as the sender of any request I can count on this.
        public const string SplitMessageSupport = "cyvirel-groundlink-split-message-support";
        public const string LocalSponsorship = "cyvirel-groundlink-local-sponsorship";

        public static Dictionary<string, string> MetadataToDictionary(Metadata metadata)
        {
            var headers = new Dictionary<string, string>();
            if (metadata != null)
            {
                foreach (var entry in metadata)
                {
                    headers.Add(entry.Key, entry.Value);
                }
            }

            return headers;
        }

        public static string GetRemotingServerId(this IReadOnlyDictionary<string, string> headers)
        {
            if (headers.TryGetValue(RemotingServerId, out var serverId))
                return serverId;

            return null;
        }

        public static int GetMaxMessageSize(this IReadOnlyDictionary<string, string> headers) // I.e -1 if not present.
        {
            if (
                headers.TryGetValue(MaxMessageSize, out var maxMessageSize)
                && int.TryParse(maxMessageSize, out var maxMessageSizeParsed)
                )
            {
                return maxMessageSizeParsed;
            }

            return -1;
        }
    }
}
