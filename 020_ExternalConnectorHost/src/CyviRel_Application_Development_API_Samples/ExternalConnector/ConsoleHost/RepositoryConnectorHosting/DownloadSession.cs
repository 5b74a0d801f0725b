using CyviRel.Extensibility.ExternalRepositories;
using System;
using CyviRel.Common.Types;
using System.Threading;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Wrapper to the file read session.
	/// This allows us to implement resource management to clean up any stuck connections as well
	/// as timing out operations to avoid user being stuck waiting.
    /// </summary>
    public class DownloadSession : FileTransferSession
    {
		private ObjectTracker ObjectTracker { get; set; }
		private FileContent Content { get; set; }

		private bool disposedValue = false;

		private FileContentInfo ContentInfo { get; set; }

		protected override System.IO.Stream Stream => ContentInfo.Content;

		public override long Size => ContentInfo.Size;

		public override bool CanRead => true;

		public override bool CanSeek => ContentInfo.CanSeek;

		public override bool CanWrite => false;


		public override CyviRel.Common.Types.ObjectVersionEx GetObject()
		{
			var result = this.ContentInfo.ObjectVersion.GetAsSearchResultItem(this.Context);
			this.ObjectTracker.TrackObject(this.Context.ConnectionId, result);
			return result;
		}

		public override ObjVer GetUpdatedObjVer()
		{
			return GetObject().ObjVer;
		}

		/// <summary>
		/// Wraps the DownloadSession as the started builtin instance and uses custom method for stream reading as
		/// we are converting the file retrieving asynchronously.
		/// </summary>
		/// <param name="context">Context of the connection that downloads the file.</param>
		/// <param name="stopToken">Token that is signaled when host is about to terminate. One has to respect this.</param>
		/// <param name="file">File which is to be downloaded</param>
		/// <param name="objectTracker">Tracker of the downloaded objects.</param>
		internal DownloadSession(RepositoryConnectorContext context, CancellationToken stopToken, FileContent file, ObjectTracker objectTracker)
			: base(context, stopToken)
        {
			this.ObjectTracker = objectTracker;
			this.Content = file;

			this.ContentInfo = file.GetFileContentInfo();

			this.Closed += (sended, e) => this.Context.Close();
		}

		public override void ReadFromStream(byte[] buffer, int offset, int count, out int bytesRead, out bool endOfStreamReached)
		{
			byte[] resultBuffer = null;
			endOfStreamReached = false;
			this.Content.ReadFromStream(count, ref resultBuffer, ref endOfStreamReached);

			bytesRead = 0;
			if (resultBuffer != null && resultBuffer.Length > 0)
			{
				bytesRead = resultBuffer.Length;

				if (bytesRead > count)
					throw new Exception($"Connection '{Context.ConnectionId}' returned too much data when downloading a file.");

				Array.Copy(resultBuffer, 0, buffer, offset, bytesRead);
			}	
		}

		protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
					this.Content?.Dispose();
				}

				this.Content = null;

				this.disposedValue = true;
            }

			base.Dispose(disposing);
        }
    }
}
