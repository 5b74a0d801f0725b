/*
 * Serializable object ID: an item ID and an object type, optionally copied from an M-Files ObjID.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;
	using MFilesAPI;

	[Serializable]
	public class CMFObjID
	{
		public int id;
		public int objType;

		public CMFObjID(MFilesAPI.ObjID objId)
		{
			id = objId.ID;
			objType = objId.Type;
		}

		public CMFObjID()
		{
		}
	}
}
