/*
 * Extends ObjID with version data and converts both ways. The constructor reads the version number
 * and the extended version info. toMFType rebuilds a COM ObjVer whose version type is recomputed
 * by GetVersionType. ParseCollection turns an array into an ObjVers collection through toMFType.
 */
using System;
using MFilesAPI;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
	[Serializable]
	public class ObjVer : ObjID
	{
		public int Version;
		public string ExternalRepositoryObjectVersionID;
		public MFObjVerVersionType VersionType;
		
		public ObjVer(MFilesAPI.ObjVer objVer)
			: base(objVer.ObjID)
		{
			Version = objVer.Version;
			ExternalRepositoryObjectVersionID = objVer.VersionEx.ExternalRepositoryVersionID;
			VersionType = objVer.VersionEx.Type;
		}

		public ObjVer() { }

		public static MFilesAPI.ObjVers ParseCollection(ObjVer[] objVers)
		{
			MFilesAPI.ObjVers collection = new MFilesAPI.ObjVersClass();
			foreach (ObjVer objVer in objVers)
			{
				// Index -1 appends each item at the end, so the input order is kept.
				collection.Add(-1, objVer.toMFType());
			}
			return collection;
		}

		public MFilesAPI.ObjVer toMFType()
		{
			var objVer = new MFilesAPI.ObjVerClass();
			objVer.ID = ID;
			objVer.Type = Type;
			objVer.Version = Version;
			objVer.ExternalRepositoryName = ExternalRepositoryName;
			objVer.ExternalRepositoryObjectID = ExternalRepositoryObjectID;
			objVer.VersionEx.ExternalRepositoryVersionID = ExternalRepositoryObjectVersionID;
			objVer.VersionEx.Type = GetVersionType();
			return objVer;
		}

		/// <summary>
		/// Returns the external version ID when it is set, and otherwise the number, so Version 3
		/// gives "3".
		/// </summary>
		public string VersionAsString()
		{
			if (ExternalRepositoryObjectVersionID == null)
				return Version.ToString();
			else
				return ExternalRepositoryObjectVersionID;
		}

		/// <summary>
		/// The checks run in order. Version -1 forces ExplicitLatest. Any stored type other than
		/// Latest is returned as is. Otherwise Version 4, or any non-null external version ID,
		/// gives Specific. Version 0 with no external ID stays Latest.
		/// </summary>
		public MFObjVerVersionType GetVersionType()
		{
			if (this.Version == -1)
				return MFObjVerVersionType.MFObjVerVersionTypeExplicitLatest;
			else if (this.VersionType != MFObjVerVersionType.MFObjVerVersionTypeLatest)
				return this.VersionType;
			else if (this.Version > 0 || this.ExternalRepositoryObjectVersionID != null)
				return MFObjVerVersionType.MFObjVerVersionTypeSpecific;
			else
				return MFObjVerVersionType.MFObjVerVersionTypeLatest;
		}
	}
}
