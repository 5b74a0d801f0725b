/*
 * Reassembles incoming messages that a sender split into indexed partials. ProcessMessageReceived
 * wraps each message, drops test messages and passes complete or error messages straight through.
 * Partials go to ProcessPartial, which keeps one accumulating RemotingMessageData per request id
 * until the final partial arrives. The index-0 partial becomes the accumulator, and each later
 * partial must carry the next consecutive index before its bytes are appended to that
 * accumulator's stream. Every dictionary access takes a lock on the dictionary itself, so Reset,
 * IsPending, ClearPending and the rebuild path can run on different threads.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CyviRel.ExternalConnectorHost.GroundLink.GrpcRemoting
{
    public class GroundLinkMessageBuilder
    {
        /// <summary>
        /// Rebuilds in progress, keyed by request id. Each value's stream holds the bytes received
        /// so far, and its PartialIndex holds the last index appended. The dictionary is also the
        /// lock object for this class.
        /// </summary>
        private readonly Dictionary<string, RemotingMessageData> partialsByRequestId
            = new Dictionary<string, RemotingMessageData>();

        /// <summary>
        /// Counts requests whose final partial has not arrived yet. It is read without taking the
        /// lock.
        /// </summary>
        public int PendingMessages
            => this.partialsByRequestId.Count;

        public GroundLinkLogger Logger { get; }

        /// <summary>
        /// The logger is optional; every trace call is null-conditional, so a null logger simply
        /// turns tracing off.
        /// </summary>
        public GroundLinkMessageBuilder(GroundLinkLogger logger = null)
        {
            this.Logger = logger;
        }

        /// <summary>
        /// Disposes every accumulating stream before clearing the map, which releases buffered
        /// partial data. A later partial with an index above 0 for a cleared request id will find
        /// no entry.
        /// </summary>
        public void Reset()
        {
            lock (this.partialsByRequestId)
            {
                if (this.partialsByRequestId.Count > 0)
                    this.Logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Clearing {0} partially built message(s).", this.partialsByRequestId.Count);

                foreach (var pair in partialsByRequestId)
                {
                    pair.Value.Stream.Dispose();
                }

                this.partialsByRequestId.Clear();
            }
        }

        public bool IsPending(string requestId)
        {
            lock (this.partialsByRequestId)
            {
                return this.partialsByRequestId.ContainsKey(requestId);
            }
        }

        /// <summary>
        /// Disposes the accumulated stream first, then removes the entry. Returns false when the
        /// request id had no rebuild pending.
        /// </summary>
        public bool ClearPending(string requestId)
        {
            lock (this.partialsByRequestId)
            {
                if (this.partialsByRequestId.TryGetValue(requestId, out var rebuiltData))
                    rebuiltData.Stream.Dispose();

                return this.partialsByRequestId.Remove(requestId);
            }
        }

        /// <summary>
        /// Returns true with msgData set when a whole message is ready: either a non-partial or
        /// error message at once, or the rebuilt message after its final partial. Returns false
        /// with null for test messages, intermediate partials and cancellations.
        /// </summary>
        public bool ProcessMessageReceived(GroundLinkMessage message, out RemotingMessageData msgData)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            var data = new RemotingMessageData(message);
            // Stamps the local time of arrival on the wrapped message.
            data.Received = DateTime.Now;
            if (data.IsTestMessage)
            {
                msgData = null;
                return false;
            }

            // Error messages skip reassembly even when flagged partial, and are handed to the
            // caller directly. Any partials already collected for that request id are not touched
            // here.
            if (!data.IsPartial || data.IsErrorMessage)
            {
                if (this.CanTrace(GroundLinkTraceLevel.Verbose, GroundLinkTraceCategory.GrpcMessageSize))
                {
                    // CalculateSize serializes the message to measure it, so it runs only after
                    // the trace check passes.
                    this.Logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Received complete {0} {1}. Size: {2} bytes", data.MessageTypeName, data.RequestId, message.CalculateSize());
                }

                msgData = data;
                return true;
            }

            // Partial

            if (this.CanTrace(GroundLinkTraceLevel.Verbose, GroundLinkTraceCategory.GrpcMessageSize) && !data.IsCanceled)
            {
                // Canceled partials skip this trace because ProcessPartial logs the cancellation
                // itself.
                this.Logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Received partial {0} {1}. Index: {2}, Size: {3} bytes", data.MessageTypeName, data.RequestId, data.PartialIndex, message.CalculateSize());
            }

            // The rebuilt message is returned instead of the last partial, since the final
            // partial's bytes have already been appended to the accumulator.
            if (this.ProcessPartial(data, out var rebuiltData))
            {
                if (this.CanTrace(GroundLinkTraceLevel.Verbose, GroundLinkTraceCategory.GrpcMessageSize))
                {
                    // The rebuilt stream's length is the total payload of all partials combined.
                    this.Logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Rebuilt {0} {1}. Data Size: {2} bytes", data.MessageTypeName, data.RequestId, rebuiltData.Stream.Length);
                }

                msgData = rebuiltData;
                return true;
            }

            msgData = null;
            return false;
        }

        // Return true when final partial has been delivered.
        private bool ProcessPartial(RemotingMessageData partialData, out RemotingMessageData rebuiltData)
        {
            // The whole rebuild step runs under the lock, so two partials for the same request
            // cannot interleave their append and index check.
            lock (this.partialsByRequestId)
            {
                // A cancellation drops the entry for its request id. Remove on an unknown id just
                // returns false, so nothing else happens.
                if (partialData.IsCanceled)
                {
                    this.Logger?.TraceVerbose(GroundLinkTraceCategory.GrpcMessageSize, "Canceled rebuild {0} {1}.", partialData.MessageTypeName, partialData.RequestId);
                    this.partialsByRequestId.Remove(partialData.RequestId);
                    rebuiltData = null;
                    return false;
                }

                // Index 0 starts a new rebuild with the partial itself as the accumulator.
                // Dictionary.Add throws ArgumentException if that request id is already pending.
                // Moving Position to the end makes later CopyTo calls append after the bytes this
                // first partial carried.
                if (partialData.PartialIndex == 0)
                {
                    rebuiltData = partialData;

                    this.partialsByRequestId.Add(partialData.RequestId, rebuiltData);
                    rebuiltData.Stream.Position = rebuiltData.Stream.Length;
                }
                else
                {
                    // The indexer throws KeyNotFoundException if no index-0 partial was registered
                    // for this id. The stored index is incremented before the comparison: after
                    // index 0, the next partial must be 1, and if 2 arrives the message reads
                    // "Expected: 1, Actual: 2". The counter has already advanced when this throws.
                    rebuiltData = this.partialsByRequestId[partialData.RequestId];
                    rebuiltData.PartialIndex++;
                    if (partialData.PartialIndex != rebuiltData.PartialIndex)
                        throw new InvalidDataException("Message out of order. " + string.Format("Expected: {0}, Actual: {1}", rebuiltData.PartialIndex, partialData.PartialIndex));

                    // Copies from the partial's current position onto the end of the accumulator.
                    // The partial's stream is then disposed, since its bytes now live in the
                    // accumulator.
                    partialData.Stream.CopyTo(rebuiltData.Stream);
                    partialData.Stream.Dispose();
                }

                // The final flag is read from the incoming partial. Rewinding to 0 lets the
                // consumer read the whole payload from the start, and removing the entry frees the
                // request id for reuse.
                if (partialData.IsFinalPartial)
                {
                    rebuiltData.Stream.Position = 0;
                    this.partialsByRequestId.Remove(rebuiltData.RequestId);
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Reports whether the logger has verbose GrpcMessageSize tracing enabled; this is false
        /// when there is no logger.
        /// </summary>
        private bool CanTrace(GroundLinkTraceLevel level = GroundLinkTraceLevel.Verbose, GroundLinkTraceCategory category = GroundLinkTraceCategory.GrpcMessageSize)
        {
            return this.Logger?.CanTrace(GroundLinkTraceLevel.Verbose, GroundLinkTraceCategory.GrpcMessageSize) ?? false;
        }
    }
}
