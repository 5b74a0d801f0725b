using System;
using System.IO;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	/// <summary>
	/// The reading end of a <see cref="DataTransferBuffer"/>: blocks until data is written, ends when the writer is closed.
	/// </summary>
	internal class DataTransferBufferReader : Stream
	{
		private readonly DataTransferBuffer buffer;
		private long position;

		internal DataTransferBufferReader(DataTransferBuffer buffer)
		{
			this.buffer = buffer;
		}

		public override bool CanRead => true;
		public override bool CanSeek => false;
		public override bool CanWrite => false;
		public override long Length => throw new NotSupportedException();
		public override long Position { get => this.position; set => throw new NotSupportedException(); }

		public override int Read(byte[] buffer, int offset, int count) => this.buffer.Read(buffer, offset, count, out this.position);

		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
		public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
	}

	/// <summary>
	/// The writing end of a <see cref="DataTransferBuffer"/>: closing it marks all data written.
	/// </summary>
	internal class DataTransferBufferWriter : Stream
	{
		private readonly DataTransferBuffer buffer;
		private long position;

		internal event EventHandler Closed;
		internal event EventHandler Disposed;

		internal DataTransferBufferWriter(DataTransferBuffer buffer)
		{
			this.buffer = buffer;
		}

		public override bool CanRead => false;
		public override bool CanSeek => false;
		public override bool CanWrite => true;
		public override long Length => this.position;
		public override long Position { get => this.position; set => throw new NotSupportedException(); }

		public override void Write(byte[] buffer, int offset, int count) => this.buffer.Write(buffer, offset, count, out this.position);

		public override void Flush() => this.buffer.Flush();

		public override void Close()
		{
			this.Closed?.Invoke(this, EventArgs.Empty);
			base.Close();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
				this.Disposed?.Invoke(this, EventArgs.Empty);
		}

		public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
		public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
		public override void SetLength(long value) => throw new NotSupportedException();
	}
}
