using CyviRel.ExternalConnectorHost.RepositoryConnectorHosting.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

using VEA = CyviRel.Common.Types.Acl;
using VEPI = CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Helper methods for handling errors.
    /// </summary>
    public static class ErrorHelper
    {
        /// <summary>
        /// What to do when an error is encountered.
        /// </summary>
        public enum OnError
        {
            /// <summary>
            /// Always throw.
            /// </summary>
            AlwaysThrow,
            /// <summary>
            /// Throw, and ignore <see cref="VEPI.ErrorType.ObjectNotFound"/> error.
            /// </summary>
            ContinueWithNotFound,
            /// <summary>
            /// Don't throw, and ignore errors.
            /// </summary>
            Continue
        }

        internal static Task<T> ConvertAuthenticationFailureToAccessDenied<T>(this Task<T> previousTask, string conversionError)
        {
            // Get the new task to pass along
            var tcs = new TaskCompletionSource<T>();
            previousTask.ContinueWith
            (
                t => {
                    if (t.IsFaulted)
                    {
                        // Check for authentication failure
                        if (AggregateConnectorException.ParseErrorType(t.Exception) == VEPI.ErrorType.AccessDenied)
                        {
                            // Convert the message with our own
                            if (t.Exception.InnerExceptions.Count == 1)
                                tcs.SetException(new VEPI.Exceptions.AccessDeniedException(conversionError, t.Exception.InnerException));
                            else
                                tcs.SetException(new VEPI.Exceptions.AccessDeniedException(conversionError, t.Exception));
                        }
                        else
                            tcs.SetException(previousTask.Exception);
                    }
                    else if (t.IsCanceled)
                        tcs.SetCanceled();
                    else if (t.IsCompleted)
                        tcs.SetResult(previousTask.Result);
                    else
                        tcs.SetException(new InvalidOperationException());
                }
            );
            // Pass it along
            return tcs.Task;
        }

        /// <summary>
        /// Throw if any element in <paramref name="results"/> failed.
        /// </summary>
        /// <param name="results">Results.</param>
        /// <param name="requiredAccess">Required object access.</param>
        /// <param name="onError">What to do when an error is encountered.</param>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.ConnectorException">Thrown if miscellaneous exception occurs on server-side.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.ObjectMissingException"><see cref="CyviRel.Extensibility.ExternalRepositories.ErrorInfo.Type"/> was <see cref="CyviRel.Extensibility.ExternalRepositories.ErrorType.ObjectNotFound"/> or <see cref="CyviRel.Extensibility.ExternalRepositories.ErrorType.HasBeenVersioned"/>.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.CancelledException">The operation was cancelled.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.AccessDeniedException">The request was rejected.</exception>
        internal static void ThrowIfFailed(this IEnumerable<VEPI.IResponse> results, VEA.ObjectAccess requiredAccess, OnError onError)
        {
            foreach (var res in results)
            {
                res.ThrowIfFailed(requiredAccess, onError);
            }
        }

        /// <summary>
        /// Throw if <paramref name="result"/> failed.
        /// </summary>
        /// <param name="result">Result.</param>
        /// <param name="requiredAccess">Required object access.</param>
        /// <param name="onError">What to do when an error is encountered.</param>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.ConnectorException">Thrown if miscellaneous exception occurs on server-side.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.ObjectMissingException"><see cref="CyviRel.Extensibility.ExternalRepositories.ErrorInfo.Type"/> was <see cref="CyviRel.Extensibility.ExternalRepositories.ErrorType.ObjectNotFound"/> or <see cref="CyviRel.Extensibility.ExternalRepositories.ErrorType.HasBeenVersioned"/>.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.CancelledException">The operation was cancelled.</exception>
        /// <exception cref="CyviRel.Extensibility.ExternalRepositories.Exceptions.AccessDeniedException">The request was rejected.</exception>
        internal static void ThrowIfFailed(this VEPI.IResponse result, VEA.ObjectAccess requiredAccess, OnError onError)
        {
            if (onError == OnError.Continue)
                return;

            var error = result.Error;
            if (null != error)
            {
                var notFoundIsError = (onError != OnError.ContinueWithNotFound);
                var isNotFoundError = (error.Type == VEPI.ErrorType.ObjectNotFound || error.Type == VEPI.ErrorType.HasBeenVersioned);
                if (notFoundIsError || !isNotFoundError)
                {
                    // Object not found handling
                    if (isNotFoundError)
                    {
                        ThrowExceptionForMissingObject(result, requiredAccess);
                    }
                    else if (null != error.Exception)
                        throw error.Type.CreateException(error.Message, error.Exception);
                    else if (!string.IsNullOrEmpty(error.Message))
                        throw error.Type.CreateException(error.Message);
                    else
                        throw error.Type.CreateException(error.Type.ToString());
                }
            }
        }

        internal static void ThrowExceptionForMissingObject(VEPI.IResponse result, VEA.ObjectAccess requiredAccess)
        {
            // Important to clear the cross domain exception storage, since we will be setting the error message to say this.
            CyviRel.ExternalConnectorHost.ApplicationHosting.CrossDomain.CrossDomainExceptionStorage.Local.Set(null);

            // What to say in this scenario?
            var message = string.Empty;
            if (result is VEPI.FolderDataResponse)
                message = string.Format(ErrorStrings.NoAccessToFolder, result.RequestedIdentity);
            else if (result is VEPI.ObjectVersionDataResponse)
                message = string.Format(ErrorStrings.NoAccessToObject, result.RequestedIdentity);
            else
                message = result.Error.Message;
            if (requiredAccess == VEA.ObjectAccess.NoAccess || requiredAccess == VEA.ObjectAccess.Read)
            {
                // No read access error.
                throw VEPI.ErrorType.ObjectNotFound.CreateException(message);
            }
            else
            {
                // Edit/modification/etc access.
                throw VEPI.ErrorType.HasBeenVersioned.CreateException(message);
            }
        }

        /// <summary>
        /// Converts errors to other error types.
        /// </summary>
        /// <typeparam name="TRequestedIdentity">The identity type.</typeparam>
        /// <typeparam name="TResponse">The response type.</typeparam>
        /// <param name="responses">The responses to convert errors on.</param>
        /// <param name="newErrorType">The new error type.</param>
        /// <param name="responseFactory">The response factory.</param>
        /// <returns>The new responses.</returns>
        internal static IEnumerable<TResponse> ConvertErrorsTo<TRequestedIdentity, TResponse>(this IEnumerable<TResponse> responses, VEPI.ErrorType newErrorType, IResponseFactory<TRequestedIdentity, TResponse> responseFactory)
            where TRequestedIdentity : VEPI.Identity
            where TResponse : VEPI.IResponse
        {
            foreach (var response in responses)
            {
                if (response.Successful)
                {
                    yield return response;
                }
                else
                {
                    var error = response.Error;
                    VEPI.ErrorInfo newError;
                    if (!string.IsNullOrEmpty(error.Message) && error.Exception != null)
                        newError = new VEPI.ErrorInfo(newErrorType, error.Message, error.Exception);
                    else if (error.Exception != null)
                        newError = new VEPI.ErrorInfo(newErrorType, error.Exception);
                    else if (!string.IsNullOrEmpty(error.Message))
                        newError = new VEPI.ErrorInfo(newErrorType, error.Message);
                    else
                        newError = new VEPI.ErrorInfo(newErrorType, "");
                    yield return responseFactory.CreateErrorResponse((TRequestedIdentity)response.RequestedIdentity, newError);
                }
            }
        }

        /// <summary>
        /// Gets whether the given exception is any exception causing a likely externally transient (possibly intermittent) error.
        /// </summary>
        /// <param name="ex">The exception to check.</param>
        public static bool IsLikelyExternallyTransientError(this Exception ex)
        {
            bool isTransient;
            if (ex is VEPI.Exceptions.ConnectorException connectorEx)
            {
                isTransient = connectorEx.ErrorType.IsLikelyExternallyTransient();
            }
            else if (ex is TimeoutException)
            {
                isTransient = true;
            }
            else if (ex is OperationCanceledException || ex is VEPI.Exceptions.CancelledException)
            {
                isTransient = true;
            }
            else if (ex is Win32Exception win32Ex)
            {
                isTransient = IsLikelyExternallyTransientWin32Error(win32Ex.NativeErrorCode);
            }
            else if (ex is WebException webEx)
            {
                isTransient = IsLikelyExternallyTransientWebError(webEx.Status);
            }
            else if (ex.TryGetWin32Error(out var win32ErrorCode))
            {
                isTransient = IsLikelyExternallyTransientWin32Error(win32ErrorCode);
            }
            else
            {
                isTransient = false;
            }

            if (isTransient)
                return true;

            if (ex is AggregateException aex)
                return aex.InnerExceptions.Any(e => IsLikelyExternallyTransientError(e));

            return (ex.InnerException != null && IsLikelyExternallyTransientError(ex.InnerException));
        }

        /// <summary>
        /// Gets whether the given exception, or any of its inner exceptions, is of type <typeparamref name="TException"/>.
        /// </summary>
        /// <typeparam name="TException">Type of exception to look for.</typeparam>
        /// <param name="ex">The exception to check.</param>
        public static bool HasException<TException>(this Exception ex)
        {
            if (ex is TException)
                return true;

            if (ex is AggregateException aex)
                return aex.InnerExceptions.Any(e => HasException<TException>(e));

            return (ex.InnerException != null && HasException<TException>(ex.InnerException));
        }

        private static bool TryGetWin32Error(this Exception ex, out int errorCode)
        {
            const int W32HR = unchecked((int)0x80070000);
            const int W32FCODE = 0x0000FFFF;

            if ((W32HR & ex.HResult) == W32HR)
            {
                errorCode = (W32FCODE & ex.HResult);
                return true;
            }

            errorCode = default;
            return false;
        }

        private static bool IsLikelyExternallyTransientWin32Error(int win32ErrorCode)
        {
            return Win32Api.SystemErrorCodes.IsLikelyTransientNetworkError(win32ErrorCode);
        }

        private static bool IsLikelyExternallyTransientWebError(WebExceptionStatus status)
        {
            switch (status)
            {
                case WebExceptionStatus.NameResolutionFailure:
                case WebExceptionStatus.ConnectFailure:
                case WebExceptionStatus.ReceiveFailure:
                case WebExceptionStatus.SendFailure:
                case WebExceptionStatus.PipelineFailure:
                case WebExceptionStatus.RequestCanceled:
                case WebExceptionStatus.ConnectionClosed:
                case WebExceptionStatus.KeepAliveFailure:
                case WebExceptionStatus.Pending:
                case WebExceptionStatus.Timeout:
                case WebExceptionStatus.ProxyNameResolutionFailure:
                    return true;

                case WebExceptionStatus.Success:
                case WebExceptionStatus.ProtocolError:
                case WebExceptionStatus.TrustFailure:
                case WebExceptionStatus.SecureChannelFailure:
                case WebExceptionStatus.ServerProtocolViolation:
                case WebExceptionStatus.UnknownError:
                case WebExceptionStatus.MessageLengthLimitExceeded:
                case WebExceptionStatus.CacheEntryNotFound:
                case WebExceptionStatus.RequestProhibitedByCachePolicy:
                case WebExceptionStatus.RequestProhibitedByProxy:
                    return false;

                default:
                    return false;
            }
        }
    }
}
