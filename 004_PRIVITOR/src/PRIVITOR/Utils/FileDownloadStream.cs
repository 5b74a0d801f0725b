using System;
using System.IO;
using MFilesAPI;

namespace PRIVITOR.Utils
{
    /// <summary>
    /// A file of the vault read as a stream, block by block through a download session.
    /// </summary>
    public class FileDownloadStream : Stream
    {
        private const int BlockSize = 512000;
        private readonly Vault vault;
        private readonly FileDownloadSession session;
        private long position;
        private bool finished;

        public FileDownloadStream(Vault vault, FileVer fileVer, ObjVer objVer)
        {
            this.vault = vault;
            session = vault.ObjectFileOperations.DownloadFileInBlocks_BeginEx2(objVer.ObjID, fileVer);
        }

        public override long Length
        {
            get { return session.FileSize; }
        }

        public override long Position
        {
            get { return position; }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int size = (int)Math.Min(Math.Min(count, BlockSize), Length - position);
            if (size <= 0)
            {
                Finish();
                return 0;
            }
            var block = (byte[])vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(session.DownloadID, size, position);
            Array.Copy(block, 0, buffer, offset, block.Length);
            position += block.Length;
            return block.Length;
        }

        /// <summary>
        /// The empty read at the end completes the download session on the server.
        /// </summary>
        private void Finish()
        {
            if (finished)
                return;
            finished = true;
            vault.ObjectFileOperations.DownloadFileInBlocks_ReadBlock(session.DownloadID, 1, position);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && position >= Length)
                Finish();
            base.Dispose(disposing);
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }
}
