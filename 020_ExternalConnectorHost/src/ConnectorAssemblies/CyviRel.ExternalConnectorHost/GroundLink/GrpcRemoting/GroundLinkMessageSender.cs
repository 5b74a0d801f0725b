/*
 * Sends RemotingMessageData over an IGrpcRemotingConnection, splitting the payload into indexed
 * partials when the connection advertises split support and a size limit is in force. The
 * constructor works out the effective MaxMessageSize from the caller's value and the connection's
 * limit. SendMessage then chooses SendSingleMessage or SendSplitMessages. Both paths check an
 * optional sendBy deadline against local time, and a split send that passes its deadline partway
 * through sends a cancel partial, which GroundLinkMessageBuilder handles by dropping its pending
 * rebuild.
 */
namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    public class GroundLinkMessageSender
    {
        private readonly GroundLinkLogger logger;

        public IGrpcRemotingConnection
            Connection { get; private set; }

        public int
            MaxMessageSize { get; private set; }

        /// <summary>
        /// A value of -1 means no limit throughout. If the connection lacks split support,
        /// MaxMessageSize becomes the connection's limit whatever was passed. With split support
        /// and a connection limit, -1 takes the connection's limit, and otherwise the smaller value
        /// wins: 64000 against 32768 gives 32768. With split support and no connection limit, the
        /// caller's value is kept as is.
        /// </summary>
        public GroundLinkMessageSender(IGrpcRemotingConnection connection, int maxMessageSize = -1, GroundLinkLogger logger = null)
        {
            if (connection == null)
                throw new System.ArgumentNullException(nameof(connection));

            this.Connection = connection;
            this.MaxMessageSize = maxMessageSize;
            this.logger = logger;

            if (!connection.SupportsSplitMessages())
                this.MaxMessageSize = this.Connection.MaxMessageSize;
            else if (this.Connection.HasMessageSizeLimit())
            {
                if (maxMessageSize == -1)
                    this.MaxMessageSize = this.Connection.MaxMessageSize;
                else
                    this.MaxMessageSize = System.Math.Min(maxMessageSize, this.Connection.MaxMessageSize);
            }
        }

        /// <summary>
        /// Returns false without sending anything once the deadline has passed. The single-message
        /// path is taken when there is no effective limit or the peer cannot reassemble partials.
        /// </summary>
        public virtual bool SendMessage(RemotingMessageData msgData, System.DateTime? sendBy = null)
        {
            if (this.TimedOut(sendBy))
                return false;

            if (
                this.MaxMessageSize == -1
                || !this.Connection.SupportsSplitMessages()
                )
            {
                return this.SendSingleMessage(msgData, sendBy);
            }
            else
            {
                return this.SendSplitMessages(msgData, sendBy);
            }
        }

        private bool SendSingleMessage(RemotingMessageData msgData, System.DateTime? sendBy = null)
        {
            // The proto is built once and reused for both the size check and the send.
            var messageProto = msgData.ToProtoBuf();

            // This check uses the connection's own limit, not MaxMessageSize, and a size equal to
            // the limit is also rejected. An oversized request throws. For any other message type,
            // an error response carrying the message id is sent instead and false is returned.
            int maxMessageSize = this.Connection.MaxMessageSize;
            int messageSize = -1;
            if (maxMessageSize != -1)
            {
                messageSize = messageProto.CalculateSize();
                if (this.Connection.MaxMessageSize <= messageSize)
                {
                    string error = string.Format(CyviRel.ExternalConnectorHost.ErrorStrings.MessageSizeExceeded, messageSize, maxMessageSize);
                    if (msgData.Type == RemotingMessageType.Request)
                        throw new System.Exception(error);
                    else
                    {
                        this.logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Message size exceeded. Returning exception. Request: {0}, Message Size: {1} bytes, Max Size: {2} bytes", msgData.RequestId, messageSize, maxMessageSize);
                        this.Connection.SendMessage(RemotingMessageData.CreateErrorResponse(messageProto.Id, error).ToProtoBuf());
                    }

                    return false;
                }
            }

            // The deadline is checked again after the size computation, immediately before
            // sending.
            if (this.TimedOut(sendBy))
                return false;

            if (
                this.logger != null
                && this.logger.CanTrace(GroundLinkTraceLevel.Verbose, GroundLinkTraceCategory.GrpcMessageSize)
                )
            {
                // The size is computed here only if the limit check above did not already do it.
                this.logger?.TraceVerbose(
                    GroundLinkTraceCategory.GrpcMessageSize,
                    "Sending {0} {1}. Size: {2} bytes",
                    msgData.MessageTypeName,
                    msgData.RequestId,
                    messageSize == -1 ? messageProto.CalculateSize() : messageSize
                );
            }
            this.Connection.SendMessage(messageProto);

            return true;
        }

        private bool SendSplitMessages(RemotingMessageData msgData, System.DateTime? sendBy = null)
        {
            // A fixed 100-byte allowance is added to the header-only size to cover fields set per
            // chunk, such as the index and flags, so that headers plus a chunk stay within
            // MaxMessageSize.
            const int approxPropertiesSize = 100;

            // This headers-only copy with no stream is serialized once to measure the fixed
            // overhead of each message.
            var splitMessageData = new RemotingMessageData(msgData.Headers, null);   // Discard stream, using our own copy once we've split it.
            var blankHeadersMessageSize = splitMessageData.ToProtoBuf().CalculateSize() + approxPropertiesSize;

            var messageDataStream = msgData.Stream;

            // Stops when the headers alone exceed the limit, since no room would be left for
            // payload. This path is only reached with MaxMessageSize other than -1.
            if (
                this.MaxMessageSize != -1
                && blankHeadersMessageSize > this.MaxMessageSize
                )
            {
                throw new System.Exception("Ground Link: gRPC max message size is too small for headers to be sent.");
            }


            // Example: with MaxMessageSize 32768 and a headers-only proto of 220 bytes,
            // blankHeadersMessageSize is 320 and chunkSize is 32448.
            int chunkSize = this.MaxMessageSize - blankHeadersMessageSize;
            // Uses a one-byte lookahead. One byte is read before the loop to see whether there is
            // any data, and one after each chunk to learn whether more follows, so the last
            // partial can be flagged without knowing the stream's length. The lookahead byte
            // becomes buffer[0] of the next chunk. An empty stream sends nothing and returns true.
            byte[] nextByte = new byte[1] { 0x00 };
            byte[] buffer = new byte[chunkSize];
            int currentPartialIndex = 0;
            bool moreBytesAvailable = messageDataStream.Read(nextByte, 0, 1) > 0;
            while (moreBytesAvailable)
            {
                buffer[0] = nextByte[0];
                int bufferContentsLength = messageDataStream.Read(buffer, 1, chunkSize - 1) + 1;
                moreBytesAvailable = messageDataStream.Read(nextByte, 0, 1) > 0;

                RemotingMessageData partialMessageData;
                // The first chunk carries the full original headers. If more bytes follow, the
                // counter advances so later chunks get indexes 1, 2 and so on. If everything fits
                // in one chunk, that single message is the only one sent.
                if (currentPartialIndex == 0)
                {
                    partialMessageData = new RemotingMessageData(splitMessageData.Headers, null);      // Discard stream, using our own copy once we've split it.
                    if (moreBytesAvailable)
                    {
                        splitMessageData.PartialIndex = currentPartialIndex++;

                        this.logger?.TraceVerbose(
                            GroundLinkTraceCategory.GrpcMessageSize,
                            "Splitting {0} {1}. Base Message Size: {2} bytes",
                            msgData.MessageTypeName, msgData.RequestId, blankHeadersMessageSize
                        );
                    }
                }
                else
                {
                    // Each later chunk gets fresh empty transport headers holding only the type,
                    // the request id and the next index. The deadline is checked before each one;
                    // on timeout, a data-less cancel partial is sent and false is returned. The
                    // last chunk is flagged IsFinalPartial.
                    partialMessageData = new RemotingMessageData(new System.Runtime.Remoting.Channels.TransportHeaders(), null)
                    {
                        Type = splitMessageData.Type,
                        RequestId = splitMessageData.RequestId,
                        PartialIndex = currentPartialIndex++
                    };

                    if (this.TimedOut(sendBy))
                    {
                        this.logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Sending cancelation message for {0} {1} due to timeout.", msgData.MessageTypeName, msgData.RequestId);
                        partialMessageData.IsCanceled = true;
                        this.Connection.SendMessage(partialMessageData.ToProtoBuf());
                        return false;
                    }

                    if (!moreBytesAvailable)
                    {
                        partialMessageData.IsFinalPartial = true;
                    }
                }

                var partialMessageProto = partialMessageData.ToProtoBuf();
                // Data is set on the proto after ToProtoBuf and copies only the filled part of the
                // buffer, because the final chunk is usually shorter than chunkSize.
                partialMessageProto.Data = Google.Protobuf.ByteString.CopyFrom(buffer, 0, bufferContentsLength);

                if (!msgData.IsPartial)
                {
                    this.logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Sending {0} {1}. Size: {2} bytes", msgData.MessageTypeName, msgData.RequestId, blankHeadersMessageSize + bufferContentsLength);
                }
                else
                {
                    this.logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Sending partial {0} {1}. Index: {2}, Chunk Size: {3} bytes ", msgData.MessageTypeName, msgData.RequestId, msgData.PartialIndex, bufferContentsLength);
                }

                this.Connection.SendMessage(partialMessageProto);
            }

            return true;
        }

        /// <summary>
        /// A null deadline counts as DateTime.MaxValue and so never expires. The comparison uses
        /// DateTime.Now, so sendBy must be given in local time.
        /// </summary>
        private bool TimedOut(System.DateTime? sendBy)
        {
            return (sendBy ?? System.DateTime.MaxValue) < System.DateTime.Now;
        }
    }
}
