using System;
using System.Collections.Generic;
using System.Linq;

using VEA = CyviRel.Common.Types.Acl;
using VEPI = CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Helper methods for dealing with sequences of <see cref="VEPI.IResponse"/>.
    /// </summary>
    internal static class EnumerableResponse
    {
        /// <summary>
        /// Where clause that filters out only successful responses.
        /// </summary>
        /// <typeparam name="TResponse">The response type to filter by.</typeparam>
        /// <param name="data">The responses to filter</param>
        /// <returns>The responses that were filtered.</returns>
        public static IEnumerable<TResponse> WhereSuccessful<TResponse>(this IEnumerable<TResponse> data)
            where TResponse : VEPI.IResponse
        {
            return
                data.Where(d => d.Successful);
        }

        /// <summary>
        /// Selects the Result from the <see cref="VEPI.IResponse"/>, throwing an error if the request failed.
        /// </summary>
        /// <typeparam name="TResult">The object version data type.</typeparam>
        /// <typeparam name="TResponse">The response type.</typeparam>
        /// <param name="data">The responses to which to select result.</param>
        /// <param name="resultSelector">A callback to select the result.</param>
        /// <exception cref="VEPI.Exceptions.ConnectorException">The request failed or was rejected.</exception>
        /// <returns>A stream of results.</returns>
        public static IEnumerable<TResult> Unwrap<TResponse, TResult>(this IEnumerable<TResponse> data, Func<TResponse, TResult> resultSelector)
            where TResponse : VEPI.IResponse
        {
            foreach (var d in data)
            {
                d.ThrowIfFailed(VEA.ObjectAccess.Read, ErrorHelper.OnError.AlwaysThrow);
                yield return resultSelector(d);
            }
        }

        /// <summary>
        /// A switch statement for <see cref="VEPI.IResponse"/>.
        /// </summary>
        /// <typeparam name="TResult">The result object type.</typeparam>
        /// <typeparam name="TResponse">The response type.</typeparam>
        /// <typeparam name="TOutput">The output of the switch action.</typeparam>
        /// <param name="data">The response object to switch on.</param>
        /// <param name="result">The action to take if the call succeeded.</param>
        /// <param name="error">The action to take if the call failed.</param>
        /// <returns>The result of the chosen action.</returns>
        public static IEnumerable<TOutput> Switch<TResult, TResponse, TOutput>(this IEnumerable<TResponse> data, Func<TResult, TOutput> result, Func<VEPI.ErrorInfo, TOutput> error)
            where TResponse : VEPI.IResponse
        {
            foreach (var d in data)
            {
                if (d.Successful)
                {
                    yield return result((TResult)d.Result);
                }
                else
                {
                    yield return error(d.Error);
                }
            }
        }
    }
}
