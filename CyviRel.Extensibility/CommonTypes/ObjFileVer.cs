using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// A version of a file of an object.
	/// </summary>
	[Serializable]
	public class ObjFileVer
	{
		public ObjFileVer()
		{
		}

		public ObjFileVer(ObjID objId, FileVer fileVer)
		{
			this.ObjId = objId;
			this.FileVer = fileVer;
		}

		public ObjID ObjId { get; set; }

		public ObjID ObjID => this.ObjId;

		public FileVer FileVer { get; set; }

		public FileVer FileVersion => this.FileVer;
	}
}
