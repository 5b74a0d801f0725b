using System;
using System.Collections.Generic;
using CyviRel.Extensibility.ExternalRepositories;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	/// <summary>
	/// The result of an operation on several objects: the objects' data after it, and the error that stopped it, if any.
	/// </summary>
	[Serializable]
	public class ObjectOperationResult
	{
		public ObjectOperationResult(IEnumerable<UpdatedObjectVersionDataResponse> objectVersionData, Exception exception)
		{
			this.ObjectVersionData = new UpdatedObjectVersionDataResponseCollection(objectVersionData);
			this.Exception = exception;
		}

		public UpdatedObjectVersionDataResponseCollection ObjectVersionData { get; }

		public Exception Exception { get; }
	}
}
