/*
 * Carries whether the background upload ended without a fault to UploadSession's UploadCompleted
 * handlers.
 */
using System;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    using CyviRel.Extensibility.ExternalRepositories;

    class UploadCompletedEventArgs : EventArgs
    {
        public bool UploadSuccessful { get; private set; }

        internal UploadCompletedEventArgs(bool uploadSuccessful)
        {
            this.UploadSuccessful = uploadSuccessful;
        }
    }
}
