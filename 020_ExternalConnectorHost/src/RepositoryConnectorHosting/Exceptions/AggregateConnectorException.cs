/*
 * Turns an AggregateException into one ConnectorException with a single error type for the whole
 * batch. The constructor calls ParseErrorType before the base constructor runs, and keeps only the
 * inner exceptions that are ConnectorExceptions. HasErrorOfType checks this exception's own type
 * first, then asks each kept inner exception. Serialization writes that inner list under the key
 * "innerException" and the protected constructor reads it back under the same key.
 */
using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions
{
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors", Justification = "Standard constructors would initialize this to incorrect state.")]
    public class AggregateConnectorException
        : ConnectorException
    {
        public System.Collections.Generic.IReadOnlyList<ConnectorException> InnerConnectorExceptions
        {
            get;
            private set;
        }

        public AggregateConnectorException(AggregateException ex)
            : base(ParseErrorType(ex), ex.Message, ex)
        {
            // OfType drops inner exceptions that are not ConnectorExceptions. They stay reachable
            // only through the aggregate passed to the base constructor as InnerException.
            InnerConnectorExceptions = ex.InnerExceptions.OfType<ConnectorException>().ToList();
        }

        public bool HasErrorOfType(params ErrorType[] errorTypes)
        {
            foreach (var et in errorTypes)
            {
                if (ErrorType == et)
                {
                    return true;
                }
            }
            // An empty inner list makes Any return false, so the result then depends only on the
            // loop above.
            if (InnerConnectorExceptions.Any(ex => ex.HasErrorOfType(errorTypes)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the shared type when every inner exception is a ConnectorException of one type,
        /// otherwise GeneralError. Example: [Timeout, Timeout] gives Timeout and [X, Y] gives
        /// GeneralError. [X, IOException] sets GeneralError first, then X differs, so the result is
        /// again GeneralError. An empty aggregate leaves errorType null and falls through to
        /// GeneralError.
        /// </summary>
        public static ErrorType ParseErrorType(AggregateException ex)
        {
            ErrorType? errorType = null;

            var customExceptions = ex.InnerExceptions.OfType<ConnectorException>().ToList();
            // If there's non-connector exception, return general error
            if (customExceptions.Count != ex.InnerExceptions.Count)
            {
                // Seeding GeneralError means any connector inner exception with another type
                // clears the value in the loop, and it still ends as GeneralError.
                errorType = ErrorType.GeneralError;
            }

            foreach (var ace in customExceptions)
            {
                if(errorType == null)
                {
                    errorType = ace.ErrorType;
                }
                else if(errorType.Value != ace.ErrorType)
                {
                    // If aggregate has different error types return general error.
                    errorType = null;
                    break;
                }
            }

            if(errorType != null)
            {
                return errorType.Value;
            }
            else
            {
                return ErrorType.GeneralError;
            }
        }

        #region Serialization

        protected AggregateConnectorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The cast assumes the stored value is the concrete List written by GetObjectData.
            InnerConnectorExceptions = (System.Collections.Generic.List<ConnectorException>)info.GetValue("innerException", typeof(System.Collections.Generic.List<ConnectorException>));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Copied into a List so the value read back matches the cast in the deserializing
            // constructor.
            info.AddValue("innerException", new System.Collections.Generic.List<ConnectorException>(InnerConnectorExceptions));
        }

        #endregion
    }
}
