namespace BriviNor.Structs.Input
{
	/// <summary>
	/// Structure containing everything needed for an OneDrive upload.
	/// </summary>
	public class SkydriveUploadObject
	{
		/// <summary>
		/// The M-Files object to upload to OneDrive.
		/// </summary>
		public ObjVer ObjVer;

		/// <summary>
		/// The file version to upload.
		/// </summary>
		public FileVer FileVer;

		/// <summary>
		/// The OneDrive access token to use.
		/// </summary>
		public string AccessToken;

		/// <summary>
		/// The OneDrive parent folder name to use.
		/// </summary>
		public string FolderName;
	}
}
