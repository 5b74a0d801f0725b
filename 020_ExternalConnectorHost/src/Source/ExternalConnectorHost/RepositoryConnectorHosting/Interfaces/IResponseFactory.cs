/*
 * Builds an error response of type TResponse from a requested identity and its ErrorInfo.
 */
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
	internal interface IResponseFactory<TRequestedIdentity, TResponse>
		where TRequestedIdentity : Identity
		where TResponse : IResponse
	{
		TResponse CreateErrorResponse( TRequestedIdentity identity, ErrorInfo error );
	}
}
