using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    /// <summary>
    /// Contains event data associated with connection events.
    /// </summary>
    [Serializable]
    public class GrpcConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// The associated connection.
        /// </summary>
        public IGrpcRemotingConnection Connection { get; private set; }
        
        /// <summary>
        /// The associated exception or null.
        /// </summary>
        public Exception Exception { get; private set; }

        public GrpcConnectionEventArgs(IGrpcRemotingConnection connection, Exception exception = null)
        {
            this.Connection = connection;
            this.Exception = exception;
        }

        [OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            Exception = null; // we could serialize just the message part of the Exception, but currently not needed
        }
    }
}
