using System;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Contains error trapping data.
    /// </summary>
    internal class ErrorTrap
    {
        /// <summary>
        /// Whether an error has been trapped.
        /// </summary>
        public bool HasError => this.Error != null;

        /// <summary>
        /// The trapped error.
        /// </summary>
        public Exception Error { get; private set; }

        /// <summary>
        /// Store the error.
        /// </summary>
        /// <param name="ex">The error to store.</param>
        public void TrapError(Exception ex)
        {
            if (!this.HasError)
                this.Error = ex;
        }
    }
}
