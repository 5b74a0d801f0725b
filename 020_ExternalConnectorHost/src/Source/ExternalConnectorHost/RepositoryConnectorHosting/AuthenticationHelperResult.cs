/*
 * Carries what ForUser produced back to its callers: the handler result, or null, a flag telling
 * whether the authentication data should be written back to the cache, the final authentication
 * response, and the last exception caught during the attempts. All values are set once in the
 * constructor.
 */
using CyviRel.Common.Types;
using System;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    internal class AuthenticationHelperResult<TResult> where TResult : class
    {
        internal TResult Result { get; private set; }
        internal bool UpdateAuthenticationDataToCache { get; private set; }
        internal ExtensionAuthenticationResponse UpdatedResponse { get; private set; }
        internal Exception Exception { get; private set; }

        internal AuthenticationHelperResult(TResult result, bool updateAuthenticationDataToCache, ExtensionAuthenticationResponse updatedResponse,
            Exception exception = null)
        {
            Result = result;
            UpdateAuthenticationDataToCache = updateAuthenticationDataToCache;
            UpdatedResponse = updatedResponse;
            Exception = exception;
        }
    }
}
