using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A version of an object: the object's information and the version.
	/// </summary>
	[Serializable]
	public class ObjectVersion
	{
		public ObjectLevelInfo ObjectLevelInfo { get; set; } = new ObjectLevelInfo();

		public ObjVerVersion Version { get; set; }

		/// <summary>
		/// The object version (the object of <see cref="ObjectLevelInfo"/> at <see cref="Version"/>).
		/// </summary>
		public ObjVer ObjVer => this.ObjectLevelInfo?.ObjID == null ? null : new ObjVer(this.ObjectLevelInfo.ObjID, this.Version);
	}
}
