using System;
using CyviRel.Extensibility.Hosting.ExternalRepositories;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// The data of an object after an operation that may have changed or removed it.
	/// </summary>
	[Serializable]
	public class UpdatedObjectVersionDataResponse : ObjectVersionDataResponse
	{
		public UpdatedObjectVersionDataResponse(ObjectVersionIdentity requestedIdentity, ObjectVersionData result) : base(requestedIdentity, result)
		{
		}

		public UpdatedObjectVersionDataResponse(ObjectVersionIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}

		/// <summary>
		/// Whether the object is still there after the operation.
		/// </summary>
		public UnavailabilityReason UnavailabilityReason { get; set; } = UnavailabilityReason.Available;
	}
}
