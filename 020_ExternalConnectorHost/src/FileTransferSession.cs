using System;
using System.Threading;
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    using System.IO;
    public abstract class FileTransferSession : IDisposable
    {
        protected int bytesTransferred;

        protected abstract Stream Stream { get; }

        public abstract long Size { get; }

        public virtual bool CanSeek => this.Stream.CanSeek;

        public abstract bool CanRead { get; }

        public abstract bool CanWrite { get; }

        public abstract ObjectVersionEx GetObject();

        public abstract ObjVer GetUpdatedObjVer();

        internal RepositoryConnectorContext Context { get; private set; }

        private bool disposedValue;

        protected CancellationToken stopToken;

        public event EventHandler Disposed;

        public event EventHandler Closed;

        internal FileTransferSession(RepositoryConnectorContext context, CancellationToken stopToken)
        {
            this.Context = context;
            this.stopToken = stopToken;
        }

        public byte[] Read(int bytesToRead, out int bytesReadOut)
        {
            if (bytesToRead == 0)
            {
                bytesReadOut = 0;
                return null;
            }

            // If this is a very small file, we cannot read more.
            if (bytesToRead > this.Size)
                bytesToRead = (int)this.Size;

            var allBytes = new byte[bytesToRead];
            int bytesRead = 0;
            int bytesJustRead = 0;
            bool endOfStreamReached = false;
            do
            {
                this.stopToken.ThrowIfCancellationRequested();
                this.ReadFromStream(allBytes, bytesRead, bytesToRead - bytesRead, out bytesJustRead, out endOfStreamReached);
                this.bytesTransferred += bytesJustRead;
                bytesRead += bytesJustRead;
            } while ((bytesRead < bytesToRead) && (bytesJustRead != 0 && !endOfStreamReached));
            bytesReadOut = bytesRead;
            return allBytes;
        }

        public virtual void ReadFromStream(byte[] buffer, int offset, int count, out int bytesRead, out bool endOfStreamReached)
        {
            bytesRead = this.Stream.Read(buffer, offset, count);
            endOfStreamReached = bytesRead == 0;
        }

        /// <summary>
        /// Writes bytes to the stream.
        /// </summary>
        /// <param name="bytesToWrite">Bytes to write.</param>
        /// <returns>Number of bytes written.</returns>
        public int Write(byte[] bytesToWrite)
        {
            this.stopToken.ThrowIfCancellationRequested();
            this.Stream.Write(bytesToWrite, 0, bytesToWrite.Length);
            this.bytesTransferred += bytesToWrite.Length;
            return (int)bytesToWrite.Length;
        }

        /// <summary>
        /// Seeks within this stream.
        /// </summary>
        /// <param name="offset">A byte offset relative to the origin parameter.</param>
        /// <param name="origin">A value of type System.IO.SeekOrigin indicating the reference point used to obtain the new position.</param>
        /// <returns>The new position within the current stream.</returns>
        /// <exception cref="System.NotSupportedException">The stream does not support seeking.</exception>
        public long Seek(long offset, SeekOrigin origin)
        {
            this.stopToken.ThrowIfCancellationRequested();
            return this.Stream.Seek(offset, origin);
        }


        public void Flush()
        {
            this.stopToken.ThrowIfCancellationRequested();
            this.Stream.Flush();
        }

        public void Close()
        {
            this.Stream.Close();
            if (this.Stream != null)
                this.Closed(this, new EventArgs());
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) below.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                    this.Context.Dispose();

                disposedValue = true;
                if (this.Disposed != null)
                    this.Disposed(this, new EventArgs());
            }
        }
    }
}
