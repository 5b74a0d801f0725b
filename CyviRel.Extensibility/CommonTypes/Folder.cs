using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A folder on the path of an object.
	/// </summary>
	[Serializable]
	public class Folder
	{
		public ExternalRepositoryID ExternalRepositoryID { get; private set; }

		public void SetExternalRepositoryID(ExternalRepositoryID id)
		{
			this.ExternalRepositoryID = id;
		}
	}
}
