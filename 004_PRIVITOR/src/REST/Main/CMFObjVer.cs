/*
 * Serializable object version: an object ID plus a version number.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;

	[Serializable]
	public class CMFObjVer
	{
		public CMFObjID objId;
		public int version;

		public CMFObjVer()
		{
			objId = null;
			version = 0;
		}
	}
}
