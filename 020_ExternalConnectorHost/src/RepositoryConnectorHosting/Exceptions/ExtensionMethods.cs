using CyviRel.Extensibility.ExternalRepositories;
using CyviRel.Extensibility.ExternalRepositories.Exceptions;
using System;
using System.Linq;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Checks if the <see cref="ConnectorException"/> signals invalid credentials.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static bool AreCredentialsInvalid(this ConnectorException ex)
        {
            return ex.HasErrorOfType(ErrorType.InvalidCredentials);
        }

        /// <summary>
        /// Checks if the <see cref="ConnectorException"/> signals item was not found or does not exist.
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static bool IsNotFound(this ConnectorException ex)
        {
            return ex.HasErrorOfType(ErrorType.NotFound);
        }

        /// <summary>
        /// Checks if the <see cref="ConnectorException"/> contains <see cref="ConnectorException"/> of specified type.
        /// </summary>
        /// <typeparam name="T">Type to look for.</typeparam>
        /// <param name="ex"></param>
        /// <returns></returns>
        public static bool HasExceptionOfType<T>(this ConnectorException ex)
            where T : ConnectorException
        {
            if (ex is T)
                return true;

            var aggregateEx = ex as AggregateConnectorException;
            return aggregateEx != null && aggregateEx.InnerConnectorExceptions.OfType<T>().Any();
        }

        /// <summary>
        /// Checks if the <see cref="ConnectorException"/> has error with one of the given <see cref="ErrorType"/>.
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="errorTypes"></param>
        /// <returns></returns>
        public static bool HasErrorOfType(this ConnectorException ex, params ErrorType[] errorTypes)
        {
            var aggregateEx = ex as AggregateConnectorException;
            if (aggregateEx != null)
                return aggregateEx.HasErrorOfType(errorTypes);

            foreach (var et in errorTypes)
            {
                if (ex.ErrorType == et)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Creates new <see cref="ConnectorException"/> of type specified by <see cref="ErrorType"/> holding the message.
        /// </summary>
        /// <param name="errorType">The type of the error.</param>
        /// <param name="message">Message provided by user.</param>
        /// <returns></returns>
        /// <summary>
        /// Formats an error for the event log: the exception with its inner exceptions and stack.
        /// </summary>
        public static string Format(this Exception ex)
        {
            return ex.ToString();
        }

        /// <summary>
        /// Gets whether the error is one of the external system itself, which may pass when retried.
        /// </summary>
        public static bool IsLikelyExternallyTransient(this ErrorType errorType)
        {
            return errorType == ErrorType.System;
        }

        /// <summary>
        /// Gets whether the error may pass with a new session (the session's authentication is no longer valid).
        /// </summary>
        public static bool IsSessionTransient(this ErrorType errorType)
        {
            return errorType == ErrorType.AuthenticationFailed;
        }

        public static ConnectorException CreateException(this ErrorType errorType, string message)
        {
            return CreateException(errorType, new object[] { message });
        }

        /// <summary>
        /// Creates new <see cref="ConnectorException"/> of type specified by <see cref="ErrorType"/> holding the message and the reference to inner exception.
        /// </summary>
        /// <param name="errorType">The type of the error.</param>
        /// <param name="message">Message provided by user.</param>
        /// <param name="innerException">Inner exception that was the source of the error (or less general error).</param>
        /// <returns></returns>
        public static ConnectorException CreateException(this ErrorType errorType, string message, Exception innerException)
        {
            return CreateException(errorType, new object[] { message, innerException });
        }

        private static ConnectorException CreateException(ErrorType errorType, params object[] constructorParams)
        {
            Type exceptionType;

            switch (errorType)
            {
                case ErrorType.GeneralError:
                    exceptionType = typeof(ConnectorException);
                    constructorParams = new object[] { errorType }.Union(constructorParams).ToArray();
                    break;
                case ErrorType.NotFound:
                    exceptionType = typeof(NotFoundException);
                    break;
                case ErrorType.AccessDenied:
                    exceptionType = typeof(AccessDeniedException);
                    break;
                case ErrorType.NotSupported:
                    exceptionType = typeof(ConnectorException);
                    constructorParams = new object[] { errorType }.Union(constructorParams).ToArray();
                    break;
                case ErrorType.InvalidCredentials:
                    exceptionType = typeof(AuthenticationFailedException);
                    break;
                case ErrorType.Cancelled:
                    exceptionType = typeof(CancelledException);
                    break;
                case ErrorType.Invisible:
                    exceptionType = typeof(InvisibleException);
                    break;
                default:
                    throw new ArgumentException(errorType.ToString());
            }

            var ex = (ConnectorException)exceptionType.GetConstructor(
                    constructorParams.Select(p => p.GetType()).ToArray()
                )
                .Invoke(constructorParams);

            return ex;
        }
    }
}
