using System;
using System.Linq;
using System.Collections.Generic;

namespace BriviNor.Structs
{
	#region " Folder Definitions "
	/// <summary>
	/// Represents the FolderData class in the MFiles API
	/// </summary>
	[Serializable]
	public class FolderData
	{
		public View View { get; set; }
		public ExternalView ExternalView { get; set; }
		public MFilesAPI.MFFolderDefType FolderType { get; set; }
		public List<FolderDef> FolderDefs { get; set; }
		public string Path { get; set; }

		/// <summary>
		/// This needs to be here or the serializer will not parse it.
		/// </summary>
		public FolderData()
		{
		}

		/// <summary>
		/// Constructor to create the struct from the native mfiles type
		/// </summary>
		/// <param name="mfFolderData"></param>
		public FolderData(MFilesAPI.FolderData mfFolderData)
		{
			View = mfFolderData.View == null ? null : new View(mfFolderData.View);
			ExternalView = mfFolderData.ExternalView == null ? null : new ExternalView(mfFolderData.ExternalView);
			FolderType = mfFolderData.FolderType;

			FolderDefs = new List<FolderDef>();
			if (mfFolderData.FolderLocation != null)
			{
				Path = PRIVITOR.Utils.FolderDefConverter.ToPath(mfFolderData.FolderLocation);
				foreach (MFilesAPI.FolderDef folderDef in mfFolderData.FolderLocation)
				{
					FolderDefs.Add(new FolderDef(folderDef));
				}
			}
		}
	}
	#endregion
}
