using System;

namespace BriviNor.Structs
{
	/// <summary>
	/// The FolderID class represents a native search for a view, or the native FFolderDefType
	/// </summary>
	[Serializable]
	public class FolderID
	{
		/// <summary>
		/// This needs to be here or the serializer will not parse it.
		/// </summary>
		public FolderID()
		{
		}

		/// <summary>
		/// Constructor to take a native type and create the FolderID
		/// </summary>
		/// <param name="mfFolderID"></param>
		public FolderID(MFilesAPI.FolderID mfFolderID)
		{
			ViewID = mfFolderID.ViewID;
			ExternalViewID = mfFolderID.ExternalViewID == null ? null : new ExternalViewID(mfFolderID.ExternalViewID);
			FolderType = mfFolderID.FolderType;
		}

		/// <summary>
		/// Converts the FolderID to a Native type
		/// </summary>
		/// <returns>MFilesAPI.FolderID</returns>
		public MFilesAPI.FolderID toMFType()
		{
			MFilesAPI.FolderID id = new MFilesAPI.FolderID();
			id.ViewID = ViewID;
			id.ExternalViewID = ExternalViewID == null ? null : ExternalViewID.toMFType();
			id.FolderType = FolderType;
			return id;
		}

		/// <summary>
		/// ViewID
		/// </summary>
		public int ViewID { get; set; }
		/// <summary>
		/// ExternalViewID
		/// </summary>
		public ExternalViewID ExternalViewID { get; set; }
		/// <summary>
		/// MFFolderFefType
		/// </summary>
		public MFilesAPI.MFFolderDefType FolderType { get; set; }
	}
}
