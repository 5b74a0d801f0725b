using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Hosting.ExternalRepositories
{
	[Serializable]
	public class ObjectOperationResult
	{
		public System.Exception Exception { get; set; }

		public System.Collections.Generic.IEnumerable<CyviRel.Extensibility.ExternalRepositories.UpdatedObjectVersionDataResponse> ObjectVersionData { get; set; }

		public System.Collections.Generic.List<CyviRel.Extensibility.ExternalRepositories.UpdatedObjectVersionDataResponse> Arg0 { get; set; }

		public System.Exception E { get; set; }

		public ObjectOperationResult(System.Collections.Generic.List<CyviRel.Extensibility.ExternalRepositories.UpdatedObjectVersionDataResponse> arg0, System.Exception e)
		{
			Arg0 = arg0;
			E = e;
		}

	}
}
