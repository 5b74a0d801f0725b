/*
 * Feeds a file upload to the repository provider through an in-memory buffer. The caller writes
 * into the buffer's writer side while a background task started by StartUpload passes the reader
 * side to the provider's UploadFile. When that task ends, a continuation either closes the context
 * or hands the error to the buffer, then raises UploadCompleted. Closing the session or asking for
 * the updated ObjVer blocks until the provider finishes, so StartUpload must run before either.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    using System.IO;
    using CyviRel.Extensibility.ExternalRepositories;

    public class UploadSession : FileTransferSession
    {
        private readonly ObjectFileInfo fileInfo;

        internal event EventHandler<UploadCompletedEventArgs> UploadCompleted;

        private IRepositorySession Provider => this.Context.Session;

        private ObjectVersionIdentity ObjectVersionId { get; set; }

        private ObjVer OriginalObjVer { get; set; }

        private ObjectFile File { get; set; }

        private DataTransferBuffer TransferBuffer { get; set; }

        private Task<ObjVer> UploadTask { get; set; }

        /// <summary>
        /// Writes made through the base session go into the buffer that the upload task reads from.
        /// </summary>
        protected override Stream Stream => this.TransferBuffer.Writer;

        public override long Size => this.fileInfo.Size;

        public override bool CanRead => false;

        public override bool CanWrite => true;

        internal UploadSession(RepositoryConnectorContext context, CancellationToken stopToken, ObjectVersionIdentity objectVersionIdentity, ObjVer objVerOriginal, ObjectFile file, CancellationTokenSource stop)
            : base(context, stopToken)
        {
            this.ObjectVersionId = objectVersionIdentity;
            this.OriginalObjVer = objVerOriginal;
            this.File = file;
            this.fileInfo = this.File.GetFileInfo();
            this.TransferBuffer = new DataTransferBuffer(stop);
            // A size of 0 or below is stored as -1, and Size reports that value.
            if (this.fileInfo.Size < 1)
                this.fileInfo.Size = -1;
            // Closing waits for the provider, so closing before all data is written throws
            // IOException.
            this.Closed += (sender, e) => this.WaitForProviderUpload();
        }

        /// <summary>
        /// An upload session offers no object data to read back.
        /// </summary>
        public override ObjectVersionEx GetObject()
        {
            return null;
        }

        /// <summary>
        /// Blocks until the provider upload ends and returns the ObjVer it produced.
        /// </summary>
        public override ObjVer GetUpdatedObjVer()
        {
            return this.WaitForProviderUpload();
        }

        public void StartUpload()
        {
            var readStream = this.TransferBuffer.Reader;
            this.UploadTask = Task.Factory.StartNew<ObjVer>(() =>
            {
                // Just to be sure that we cannot act as a repository connector...
                if (!(this.Provider is CyviRel.Extensibility.ExternalRepositories.IObjectController objectController))
                    throw new NotSupportedException(this.Provider.GetType().Name + " is not a object controller.");
                // Runs on a thread-pool thread; a provider that is not an IObjectController faults
                // the task with NotSupportedException, which the continuation then reports to the
                // buffer.
                return objectController.UploadFile(this.ObjectVersionId, this.fileInfo.Identity, readStream).ToObjVer(this.Context);
            }
                );

            // Runs after the task ends whatever its outcome, and UploadCompleted is raised only
            // after the close or the failure report.
            this.UploadTask.ContinueWith(previous =>
            {
                // On a fault, the first inner exception of the task's AggregateException is passed
                // to the buffer's ReportFailure.
                if (!previous.IsFaulted)
                {
                    // Success is signalled by closing the context.
                    this.Context.Close();
                }
                else
                {
                    // Reports error
                    this.TransferBuffer.ReportFailure(previous.Exception.InnerException);
                }
                this.OnUploadCompleted(previous);
            });
        }

        private ObjVer WaitForProviderUpload()
        {
            // Waiting is allowed only once the buffer reports that all data has been written.
            if (!this.TransferBuffer.AllDataWritten)
                throw new IOException("Cannot wait for reader until all data has been written to the buffer.");
            // UploadTask is null if StartUpload was never called, so this then throws
            // NullReferenceException.
            this.UploadTask.Wait();
            if (this.UploadTask.IsFaulted)
            {
                throw new IOException(CyviRel.ExternalConnectorHost.ErrorStrings.RepositoryUploadFailed, this.UploadTask.Exception);
            }

            return this.UploadTask.Result;
        }

        private void OnUploadCompleted(Task uploadtask)
        {
            // Handlers get true unless the task faulted.
            this.UploadCompleted?.Invoke(this, new UploadCompletedEventArgs(!uploadtask.IsFaulted));
        }

        private bool disposedValue;

        /// <summary>
        /// Task and buffer are disposed only on the first call, and only if that call has disposing
        /// true; the base Dispose runs on every call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    // UploadTask is null here if StartUpload never ran.
                    this.UploadTask.Dispose();
                    this.TransferBuffer.Dispose();
                }
                this.disposedValue = true;
            }

            base.Dispose(disposing);
        }
    }
}
