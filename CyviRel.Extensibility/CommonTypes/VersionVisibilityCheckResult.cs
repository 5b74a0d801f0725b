using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Whether an object version is visible to the user, and which version is, if not.
	/// </summary>
	[Serializable]
	public class VersionVisibilityCheckResult
	{
		public ObjVer ObjVer { get; set; }

		public bool VersionVisible { get; set; }

		public ObjectVersionEx LatestVisibleVersion { get; set; }
	}
}
