/*
 * Moves bytes from one writer to one reader through a fixed 4 MiB ring buffer, exposed as the
 * Writer and Reader streams. The running totals BytesWritten and BytesRead locate data in the
 * ring: the unread amount is their difference, and each position is the total modulo the array
 * length. Callers block on event handles outside the lock, then copy under SyncRoot, where the Nts
 * methods update the totals and set or reset the events. Closing the writer marks the end of data,
 * disposing it without closing fails the transfer, and ReportFailure or the cancellation token
 * stops both sides.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	internal class DataTransferBuffer : IDisposable
	{
		/// <summary>
		/// Ring storage; WritePassNts checks after each copy that it never holds more than its
		/// length of unread bytes.
		/// </summary>
		private readonly byte[] internalBuffer = new byte[DefaultBufferSize];
		/// <summary>
		/// Set while unread bytes exist; Read waits on it, and ReadNts resets it once the reader
		/// catches up with the writer.
		/// </summary>
		private readonly EventWaitHandle dataAvailable =
			new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Starts set because the ring starts empty; WritePassNts resets it when the ring is full,
        /// and ReadNts sets it again after every read.
        /// </summary>
        private readonly EventWaitHandle spaceAvailable =
			new EventWaitHandle(true, EventResetMode.ManualReset);

        /// <summary>
        /// Signalled when every written byte has been read; Flush waits for it.
        /// </summary>
        private readonly EventWaitHandle bufferEmpty =
			new EventWaitHandle(true, EventResetMode.ManualReset);

        /// <summary>
        /// Set once the writer is closed and the reader has consumed everything, which makes Read
        /// return 0 as the end of the stream.
        /// </summary>
        private readonly EventWaitHandle allDataTransferred =
			new EventWaitHandle(false, EventResetMode.ManualReset);

        /// <summary>
        /// Set by ReportFailure, by a writer disposed without a close, or when a copy throws; a
        /// waiting Read, Write or Flush then gives up with an IOException wrapping error.
        /// </summary>
        private readonly EventWaitHandle transferFailed =
			new EventWaitHandle(false, EventResetMode.ManualReset);

        private const long DefaultBufferSize = 4 * 1024 * 1024;
        private const string TransferFailedErrorMessage = "Data transfer failed.";

        /// <summary>
        /// Recorded together with transferFailed; the Nts methods check it first, so a call under
        /// the lock fails even if its wait returned a different handle.
        /// </summary>
        private Exception error = null;
        /// <summary>
        /// Becomes true when the writer stream closes; from then on, the end of data is reached
        /// when BytesRead equals BytesWritten.
        /// </summary>
        private bool allDataWritten = false;

        /// <summary>
        /// Guards the counters, error and allDataWritten; no wait happens while it is held, so a
        /// blocked writer does not stall the reader.
        /// </summary>
        private object SyncRoot { get; set; }
		private CancellationToken CancelToken { get; set; }
		private long BytesWritten { get; set; }
		private long BytesRead { get; set; }

		internal bool AllDataWritten
		{
			get
			{
				lock (SyncRoot)
					return allDataWritten;
			}
		}

		internal Stream Reader { get; private set; }

		internal Stream Writer { get; private set; }

		/// <summary>
		/// Wires the writer stream's Closed and Disposed events to the end-of-data and failure
		/// handling; the token of the given source aborts every wait.
		/// </summary>
		internal DataTransferBuffer(CancellationTokenSource cancellation)
		{
			CancelToken = cancellation.Token;
			SyncRoot = new object();

			Reader = new DataTransferBufferReader(this);
			var writer = new DataTransferBufferWriter(this);
			var thisBuffer = this;
			writer.Closed += (sender, e) => thisBuffer.WriteStreamClosed();
			writer.Disposed += (sender, e) => thisBuffer.WriteStreamDisposed();
			Writer = writer;
		}

		public int Read
		(
			byte[] dstBuffer,
			int dstOffset,
			int count,
			out long position
		)
		{
			// WaitAny returns the lowest index among signalled handles, so available data is taken
			// before the end-of-transfer, failure or cancel signals are considered.
			var waitResult =
				WaitHandle.WaitAny
				(
					new WaitHandle[] { dataAvailable, allDataTransferred, transferFailed, CancelToken.WaitHandle }
				);

			switch (waitResult)
			{
				case 1:
					position = BytesRead;
					return 0; // allDataTransferred
				case 2:
					throw new IOException(TransferFailedErrorMessage, error);
				case 3:
					throw new OperationCanceledException();
				default:
					break;
			}

			// The wait happened outside the lock; ReadNts rechecks the state under it and may
			// return fewer bytes than count.
			lock (SyncRoot)
				return ReadNts(dstBuffer, dstOffset, count, out position);
		}

		public void Write
		(
			byte[] srcBuffer,
			int srcOffset,
			int count,
			out long position
		)
		{
			// One pass only fills the free space up to the end of the array, so WritePass is
			// repeated until all count bytes are stored; the body runs at least once, even for
			// count 0.
			var totalBytesWritten = 0;

			do
			{
				totalBytesWritten +=
					WritePass
					(
						srcBuffer, srcOffset + totalBytesWritten, count - totalBytesWritten, out position
					);
            }
			while (totalBytesWritten < count);
		}


		/// <summary>
		/// Blocks until the reader has consumed every written byte, not merely until the caller's
		/// data is in the ring.
		/// </summary>
		public void Flush()
		{
			var waitResult =
				WaitHandle.WaitAny
				(
					new WaitHandle[] { bufferEmpty, transferFailed, CancelToken.WaitHandle }
				);

			switch (waitResult)
			{
				case 1:
					throw new IOException(TransferFailedErrorMessage, error);
				case 2:
					throw new OperationCanceledException();
				default:
					break;
			}
		}

        /// <summary>
        /// Releases the five event handles.
        /// </summary>
        public void Dispose()
		{
			allDataTransferred.Dispose();
			dataAvailable.Dispose();
			spaceAvailable.Dispose();
            bufferEmpty.Dispose();
            transferFailed.Dispose();
        }

		/// <summary>
		/// Records the exception and wakes every waiter, which then throws an IOException with it
		/// as the inner exception.
		/// </summary>
		public void ReportFailure(Exception ex)
		{
			lock (SyncRoot)
			{
				error = ex;
				transferFailed.Set();
			}
		}

		/// <summary>
		/// Runs when the writer stream is closed; if the reader has already caught up, the end is
		/// signalled now, otherwise ReadNts signals it when the reader catches up.
		/// </summary>
		private void WriteStreamClosed()
		{
			lock (SyncRoot)
			{
				allDataWritten = true;

				if (BytesRead == BytesWritten)
				{
					allDataTransferred.Set();
				}
			}
		}

		/// <summary>
		/// A writer disposed without a prior close counts as a failed transfer; in this case error
		/// may still be null.
		/// </summary>
		private void WriteStreamDisposed()
		{
			lock (SyncRoot)
			{
				if (!allDataWritten)
				{
					transferFailed.Set();
				}
			}
		}


		/// <summary>
		/// Waits for free space, then in one locked step copies at most the contiguous free region
		/// and returns how many bytes it took; if the transfer has already completed, it throws
		/// ArgumentException instead.
		/// </summary>
		public int WritePass
		(
			byte[] srcBuffer,
			int srcOffset,
			int count,
			out long position
		)
		{
			var waitResult =
				WaitHandle.WaitAny
				(
					new WaitHandle[] { spaceAvailable, allDataTransferred, transferFailed, CancelToken.WaitHandle }
				);

			switch (waitResult)
			{
				case 1:
					throw new ArgumentException();
				case 2:
					throw new IOException(TransferFailedErrorMessage, error);
				case 3:
					throw new OperationCanceledException();
				default:
					break;
			}

			var writtenBytes = 0;
			lock (SyncRoot)
				writtenBytes = WritePassNts(srcBuffer, srcOffset, count, out position);

			return writtenBytes;
		}


		/// <summary>
		/// Copies from the read position up to whichever comes first: the last written byte, the
		/// end of the array, or count bytes; wrapped data is left for the next call. Example:
		/// BytesRead 4194000 and BytesWritten 4194500 give readStart 4194000 and a readEnd capped
		/// at 4194304, so 304 bytes are returned and the other 196 come from index 0 next time.
		/// </summary>
		private int ReadNts
		(
			byte[] dstBuffer,
			int dstOffset,
			int count,
			out long position
		)
		{
			if (error != null)
				throw new IOException(TransferFailedErrorMessage, error);

			try
			{
				if (allDataWritten && (BytesRead == BytesWritten))
				{
					position = BytesRead;
					return 0; // end of data
				}

				// BytesWritten - BytesRead: Length available to read
				// BytesRead % internalBuffer.Length: Where to start reading from

				var readStart = (int)(BytesRead % internalBuffer.Length);
				var readableLength = (int)(BytesWritten - BytesRead);
				var readEnd = Math.Min(readStart + readableLength, internalBuffer.Length);

				// Limit within destination buffer
				if ((readEnd - readStart) > count)
					readEnd = readStart + count;

				var length = readEnd - readStart;

				Buffer.BlockCopy(internalBuffer, readStart, dstBuffer, dstOffset, length);
				BytesRead += length;

				// The reader has caught up, so no data is left, and a Flush waiting on bufferEmpty
				// can return.
				if (BytesRead == BytesWritten)
				{
					dataAvailable.Reset();
					bufferEmpty.Set();
				}

				// The writer closed before the reader caught up, so the end of data is signalled
				// here instead of in WriteStreamClosed.
				if ((allDataWritten) && (BytesRead == BytesWritten))
				{
					allDataTransferred.Set();
				}

				// Any read frees space, so a writer blocked on a full ring can continue.
				spaceAvailable.Set();

				position = BytesRead;
				return length;
			}
			catch (Exception ex)
			{
				// A failure during the copy fails the buffer for both sides before the exception
				// is rethrown.
				error = ex;
				transferFailed.Set();
				throw;
			}
		}

		/// <summary>
		/// Copies into the free region that starts at BytesWritten modulo the length, bounded by
		/// the free space, the end of the array and count. Example: BytesWritten 4194400 and
		/// BytesRead 300 leave 4194100 unread, so writeStart is 96, the free space is 204 and
		/// writeEnd is 300; after 204 bytes are copied, BytesWritten equals BytesRead plus the
		/// length, so spaceAvailable is reset.
		/// </summary>
		[SuppressMessage(
		  "Microsoft.Naming",
		  "CA2204:Literals should be spelled correctly",
		  MessageId = "writeStart",
		  Justification = "String literals must match the variable names.")]
		[SuppressMessage(
		  "Microsoft.Naming",
		  "CA2204:Literals should be spelled correctly",
		  MessageId = "writeEnd",
		  Justification = "String literals must match the variable names.")]
		[SuppressMessage(
		  "Microsoft.Naming",
		  "CA2204:Literals should be spelled correctly",
		  MessageId = "srcOffset",
		  Justification = "String literals must match the variable names.")]
		[SuppressMessage(
		  "Microsoft.Naming",
		  "CA2204:Literals should be spelled correctly",
		  MessageId = "srcCount",
		  Justification = "String literals must match the variable names.")]
		[SuppressMessage(
		  "Microsoft.Naming",
		  "CA2204:Literals should be spelled correctly",
		  MessageId = "BytesWritten",
		  Justification = "String literals must match the variable names.")]
		[SuppressMessage(
		  "Microsoft.Naming",
		  "CA2204:Literals should be spelled correctly",
		  MessageId = "BytesRead",
		  Justification = "String literals must match the variable names.")]
		private int WritePassNts
		(
			byte[] srcBuffer,
			int srcOffset,
			int count,
			out long position
		)
		{
			if (error != null)
				throw new IOException(TransferFailedErrorMessage, error);

			var bytesWritten = 0;
			try
			{
				// BytesWritten - BytesRead: Length written but not read
				// BytesWritten % internalBuffer.Length: Where to start writing from

				var internalWrittenLength = (int)(BytesWritten - BytesRead);
				var writeStart = (int)(BytesWritten % internalBuffer.Length);
				// Holds the free space in the ring: the array length minus the unread bytes.
				var writtenBytes = (int)(internalBuffer.Length - internalWrittenLength);
				var writeEnd = Math.Min(writeStart + writtenBytes, (int)internalBuffer.Length);

				// Limit within the source buffer length
				if ((writeEnd - writeStart) > count)
					writeEnd = writeStart + count;

				// A negative span arises from a negative count or from more unread bytes than the
				// array holds; the message records all the values involved.
				if (writeEnd < writeStart)
				{
					throw new InvalidOperationException(
						$"writeEnd: {writeEnd}, writeStart: {writeStart}, BytesWritten: {BytesWritten}, BytesRead: {BytesRead}, srcOffset: {srcOffset}, srcCount: {count}");
				}

				Buffer.BlockCopy(srcBuffer, srcOffset, internalBuffer, writeStart, writeEnd - writeStart);

                bytesWritten = (writeEnd - writeStart);
				BytesWritten += bytesWritten;

				// More unread bytes than the ring holds would mean unread data had been
				// overwritten.
				if (BytesWritten > (BytesRead + internalBuffer.Length))
				{
					throw new InvalidOperationException();
				}
				else if (BytesWritten == (BytesRead + internalBuffer.Length))
				{
					spaceAvailable.Reset();
				}

				// New data wakes the reader and makes Flush wait again.
				dataAvailable.Set();
                bufferEmpty.Reset();

                position = BytesWritten;
			}
			catch (Exception ex)
			{
				error = ex;
				transferFailed.Set();
				throw;
			}

			return bytesWritten;
		}
	}
}
