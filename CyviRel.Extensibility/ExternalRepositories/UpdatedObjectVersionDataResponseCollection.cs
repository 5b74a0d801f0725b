using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class UpdatedObjectVersionDataResponseCollection : List<UpdatedObjectVersionDataResponse>
	{
		public UpdatedObjectVersionDataResponseCollection()
		{
		}

		public UpdatedObjectVersionDataResponseCollection(IEnumerable<UpdatedObjectVersionDataResponse> responses) : base(responses)
		{
		}
	}
}
