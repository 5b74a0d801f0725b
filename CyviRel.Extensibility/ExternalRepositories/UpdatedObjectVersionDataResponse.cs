using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The data of an object after an operation that may have made a new version.
	/// </summary>
	[Serializable]
	public class UpdatedObjectVersionDataResponse : Response<ObjectVersionIdentity, ObjectVersionData>
	{
		public UpdatedObjectVersionDataResponse(ObjectVersionIdentity requestedIdentity, ObjectVersionData result) : base(requestedIdentity, result)
		{
		}

		public UpdatedObjectVersionDataResponse(ObjectVersionIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}
	}
}
