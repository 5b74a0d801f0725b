/*
 * Carries a connection's request headers to authentication handlers as a string dictionary. It is
 * built either from a gRPC ServerCallContext or from a dictionary the caller has already
 * collected.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using CyviRel.Extensibility.Hosting;
using Grpc.Core;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    [Serializable]
    public class GrpcAuthenticationEventArgs : EventArgs
    {
        public Dictionary<string, string>
            Headers { get; private set; }

        public GrpcAuthenticationEventArgs(ServerCallContext context)
        {
            this.Headers = new Dictionary<string, string>();

            if (context.RequestHeaders == null)
                return;

            // Binary metadata entries are skipped. Add throws ArgumentException if the same key
            // appears twice among the text entries.
            foreach (var entry in context.RequestHeaders)
            {
                if (entry.IsBinary)
                    continue;
                else
                    this.Headers.Add(entry.Key, entry.Value);
            }
        }

        public GrpcAuthenticationEventArgs(Dictionary<string, string> headers)
        {
            // The caller's dictionary is stored by reference, not copied.
            this.Headers = headers;
        }

        /// <summary>
        /// Headers is nulled before serialization, so the serialized form carries no headers, and
        /// this instance loses them as well.
        /// </summary>
        [OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            Headers = null;
        }
    }
}
