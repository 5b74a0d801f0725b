/*
 * Provides shared factories that build error responses for object version and folder identities.
 * Each factory only wraps the given identity and error in a new response. The object version
 * factory is handed to ConvertErrorsTo when a connector's debug option to treat all errors as
 * generic is set, so every failure gets rebuilt with the generic error type.
 */
using System.Linq.Expressions;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.ExternalConnectorHost.RepositoryConnectorHosting
{
    /// <summary>
    /// Creates mock non-successful/partially successful responses to
    /// catch all identity-type requests, for debugging.
    /// </summary>
    static class ResponseFactory
    {
        public static readonly
            IResponseFactory<ObjectVersionIdentity, ObjectVersionDataResponse>
            ObjectVersionDataResponse = new ObjectVersionDataResponseFactory();

        public static readonly
            IResponseFactory<FolderIdentity, FolderDataResponse>
            FolderDataResponse = new FolderDataResponseFactory();

        class ObjectVersionDataResponseFactory : IResponseFactory<ObjectVersionIdentity, ObjectVersionDataResponse>
        {
            public ObjectVersionDataResponse CreateErrorResponse(ObjectVersionIdentity requestedIdentity, ErrorInfo error)
            {
                return new ObjectVersionDataResponse(requestedIdentity, error);
            }
        }
        class FolderDataResponseFactory : IResponseFactory<FolderIdentity, FolderDataResponse>
        {
            public FolderDataResponse CreateErrorResponse(FolderIdentity requestedIdentity, ErrorInfo error)
            {
                return new FolderDataResponse(requestedIdentity, error);
            }
        }
    }
}
