/*
 * Reports that indexing results could not be converted, using a fixed error string. The cause is
 * passed through CrossDomainException.Clean before it becomes the inner exception, and
 * deserialization defers to Exception.
 */
using CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain;
using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions
{
    [Serializable]
    internal class ConvertingIndexingResultsFailedException
        : Exception
    {
        public ConvertingIndexingResultsFailedException(Exception innerException)
            : base(ErrorStrings.FailedToConvertIndexingResults, CrossDomainException.Clean(innerException))
        {
        }

        #region Serialization

        protected ConvertingIndexingResultsFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
