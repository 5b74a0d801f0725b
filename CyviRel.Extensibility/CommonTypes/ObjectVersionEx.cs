using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object version with its files, as the server lists it.
	/// </summary>
	[Serializable]
	public class ObjectVersionEx
	{
		public ObjectLevelInfo ObjectLevelInfo { get; set; } = new ObjectLevelInfo();

		public ObjVerVersion Version { get; set; }

		/// <summary>
		/// The object version (the object of <see cref="ObjectLevelInfo"/> at <see cref="Version"/>).
		/// </summary>
		public ObjVer ObjVer => this.ObjectLevelInfo?.ObjID == null ? null : new ObjVer(this.ObjectLevelInfo.ObjID, this.Version);

		public ObjectFileCollection Files { get; set; } = new ObjectFileCollection();
	}
}
