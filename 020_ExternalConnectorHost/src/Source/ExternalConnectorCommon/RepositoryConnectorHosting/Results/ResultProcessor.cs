/*
 * Collects connector results, sets a RepositoryConnectorContext, converts the results to
 * TMFilesResult with a caller-supplied function that also takes such a context, and checks for
 * failure through an ErrorHelper.OnError handler.
 */
using CyviRel.Extensibility.ExternalRepositories;
using System;
using System.Collections.Generic;
using CyviRel.Common.Types;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	internal interface IResultProcessor<TConnectorIdentity, TConnectorResult, TMFilesResult>
		where TConnectorResult : class
	{
		IReadOnlyCollection<TConnectorResult> Results { get; }

		void AddRange( IEnumerable<TConnectorResult> results );
		IEnumerable<TMFilesResult> Convert( Func<IEnumerable<TConnectorResult>, RepositoryConnectorContext, IEnumerable<TMFilesResult>> converter );
		void SetContext( RepositoryConnectorContext context );
		void ThrowIfFailed( ErrorHelper.OnError onError );
	}
}
