using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ObjectVersionDataResponse : Response<ObjectVersionIdentity, ObjectVersionData>
	{
		public ObjectVersionDataResponse(ObjectVersionIdentity requestedIdentity, ObjectVersionData result) : base(requestedIdentity, result)
		{
		}

		public ObjectVersionDataResponse(ObjectVersionIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}

		public ObjectVersionDataResponse(ObjectVersionIdentity requestedIdentity, ErrorType error) : base(requestedIdentity, new ErrorInfo(error))
		{
		}
	}
}
