using System;

namespace CyviRel.Extensibility.ExternalRepositories
{
	/// <summary>
	/// Whether the user sees a requested object version, and the latest version the user sees.
	/// </summary>
	[Serializable]
	public class VersionVisibilityCheckResponse : Response<ObjectVersionIdentity, ObjectVersionInfo>
	{
		public VersionVisibilityCheckResponse(ObjectVersionIdentity requestedIdentity, ErrorInfo error) : base(requestedIdentity, error)
		{
		}

		private VersionVisibilityCheckResponse(ObjectVersionIdentity requestedIdentity, bool visible, ObjectVersionIdentity latestVisibleVersionIdentity, ObjectVersionInfo latestVisibleVersion)
			: base(requestedIdentity, latestVisibleVersion)
		{
			this.Visible = visible;
			this.LatestVisibleVersionIdentity = latestVisibleVersionIdentity;
		}

		public bool Visible { get; }

		public ObjectVersionIdentity LatestVisibleVersionIdentity { get; }

		/// <summary>
		/// The information of the latest visible version, if the connector returned it.
		/// </summary>
		public ObjectVersionInfo LatestVisibleVersion => this.Result;

		public static VersionVisibilityCheckResponse CreateVisible(ObjectVersionIdentity requestedIdentity, ObjectVersionIdentity latestVisibleVersionIdentity, ObjectVersionInfo latestVisibleVersion = null)
		{
			return new VersionVisibilityCheckResponse(requestedIdentity, true, latestVisibleVersionIdentity, latestVisibleVersion);
		}

		public static VersionVisibilityCheckResponse CreateObjectNotVisible(ObjectVersionIdentity requestedIdentity)
		{
			return new VersionVisibilityCheckResponse(requestedIdentity, false, null, null);
		}
	}
}
