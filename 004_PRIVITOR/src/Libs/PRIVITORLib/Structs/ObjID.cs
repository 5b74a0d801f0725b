/*
 * Serializable copy of an M-Files object ID: the constructor copies the four identity fields from
 * the COM object, and toMFType builds a new COM ObjIDClass from them.
 */
using System;

namespace BriviNor.Structs
{
	[Serializable]
	public class ObjID
	{
		public int ID;
		public int Type;
		public string ExternalRepositoryName;
		public string ExternalRepositoryObjectID;

		public ObjID(MFilesAPI.ObjID objId)
		{
			this.ID = objId.ID;
			this.Type = objId.Type;
			this.ExternalRepositoryName = objId.ExternalRepositoryName;
			this.ExternalRepositoryObjectID = objId.ExternalRepositoryObjectID;
		}
		public ObjID() { }

		public MFilesAPI.ObjID toMFType()
		{
			var objId = new MFilesAPI.ObjIDClass();
			objId.ID = this.ID;
			objId.Type = this.Type;
			objId.ExternalRepositoryName = this.ExternalRepositoryName;
			objId.ExternalRepositoryObjectID = this.ExternalRepositoryObjectID;
			return objId;
		}

		public string IdAsString()
		{
			// With ID 0 the external pair is joined instead, so name "Ext" and object ID "42" give
			// "Ext:42", and a null part becomes empty text.
			if (this.ID != 0)
				return this.ID.ToString();
			else
				return this.ExternalRepositoryName + ":" + this.ExternalRepositoryObjectID;
		}
	}
}
