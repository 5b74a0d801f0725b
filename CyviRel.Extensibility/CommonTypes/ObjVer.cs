using System;
using System.Runtime.Serialization;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Identifies a version of an object.
	/// </summary>
	[Serializable]
	[DataContract]
	public class ObjVer : ObjID
	{
		public ObjVer()
		{
		}

		public ObjVer(ObjID objId, ObjVerVersion version)
		{
			this.Type = objId.Type;
			this.ID = objId.ID;
			this.RepositoryConnectionId = objId.RepositoryConnectionId;
			this.RepositoryItemId = objId.RepositoryItemId;
			this.Version = version;
		}

		/// <summary>
		/// The object without the version.
		/// </summary>
		public ObjID ObjID => new ObjID { Type = this.Type, ID = this.ID, RepositoryConnectionId = this.RepositoryConnectionId, RepositoryItemId = this.RepositoryItemId };

		[DataMember]
		public ObjVerVersion Version { get; set; }

		/// <summary>
		/// True if the object version identifies nothing (not stored in the vault, no repository item).
		/// </summary>
		public bool IsUninitialized()
		{
			return this.ID == 0 && string.IsNullOrEmpty(this.RepositoryItemId) && (this.Version == null || this.Version.Version == 0);
		}
	}
}
