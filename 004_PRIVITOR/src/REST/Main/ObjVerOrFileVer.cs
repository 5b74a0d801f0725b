using System;

namespace BriviNor.Structs.Input {
	#region Serializable MAGIC!
  /// <summary>
  /// Stores both ObjVer and FileVer objects as a single FileVer. Only one of ObjVer or FileVer can be set.
  /// To determine which object this holds, use "IsFile" property.
  /// </summary>
  public class ObjVerOrFileVer {
    /// <summary>
    /// ObjVer.
    /// </summary>
		public ObjVer ObjVer;

		/// <summary>
		/// FileVer.
		/// </summary>
		public FileVer FileVer;

		/// <summary>
		/// If true, this object is FileVer. If false, it is ObjVer.
		/// </summary>
		public bool IsFile;
	}
	#endregion
}
