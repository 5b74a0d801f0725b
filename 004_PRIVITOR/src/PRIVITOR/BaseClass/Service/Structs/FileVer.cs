using System;
using System.Collections.Generic;
using System.Linq;

namespace BriviNor.Structs
{
	[Serializable]
	public class FileVer
	{
		/// <summary>
		/// ID of the file.
		/// </summary>
		public int ID;
		
		/// <summary>
		/// Version of the file.
		/// </summary>
		public int Version;
		
		/// <summary>
		/// External File ID from the adapter.
		/// </summary>
		public string ExternalRepositoryFileID;
		
		/// <summary>
		/// External version ID from the adapter.
		/// </summary>
		public string ExternalRepositoryFileVersionID;
		
		/// <summary>
		/// Type of the version used
		/// </summary>
		public MFilesAPI.MFFileVerVersionType FileVersionType;

		/// <summary>
		/// Constructs a serializable struct from an mfilesapi.filever
		/// </summary>
		/// <param name="fileVer"></param>
		public FileVer(MFilesAPI.FileVer fileVer)
		{
			ID = fileVer.ID;
			Version = fileVer.Version;
			ExternalRepositoryFileID = fileVer.ExternalRepositoryFileID;
			ExternalRepositoryFileVersionID = fileVer.ExternalRepositoryFileVersionID;
			FileVersionType = fileVer.Type;
		}

		/// <summary>
		/// Constructors
		/// </summary>
		public FileVer()
		{
		}
		
		/// <summary>
		/// Converts the WS version of a FileVer to an MFilesAPI.FileVer
		/// </summary>
		/// <returns></returns>
		public MFilesAPI.FileVer toMFType()
		{
			MFilesAPI.FileVer fileVer = new MFilesAPI.FileVer();
			fileVer.ID = ID;
			fileVer.Version = Version;
			fileVer.ExternalRepositoryFileID = ExternalRepositoryFileID;
			fileVer.ExternalRepositoryFileVersionID = ExternalRepositoryFileVersionID;
			fileVer.Type = GetFileVersionType();
			return fileVer;
		}

		public string IdAsString()
		{
			if (ExternalRepositoryFileID == null)
				return ID.ToString();
			else
				return ExternalRepositoryFileID;
		}

		public string VersionAsString()
		{
			if (ExternalRepositoryFileVersionID == null)
				return Version.ToString();
			else
				return ExternalRepositoryFileVersionID;
		}

		public MFilesAPI.MFFileVerVersionType GetFileVersionType()
		{
			if (FileVersionType != MFilesAPI.MFFileVerVersionType.MFFileVerVersionTypeUninitialized) // if we know it, then use that.
				return FileVersionType;
			
			if (Version == -1)
				return MFilesAPI.MFFileVerVersionType.MFFileVerVersionTypeLatest;
			else if (Version > 0 || ExternalRepositoryFileVersionID != null)
				return MFilesAPI.MFFileVerVersionType.MFFileVerVersionTypeSpecific;
			return MFilesAPI.MFFileVerVersionType.MFFileVerVersionTypeUninitialized;
		}

		public static System.Collections.Generic.List<FileVer> ParseCollection(MFilesAPI.FileVers fileVers)
		{
			System.Collections.Generic.List<FileVer> result = new System.Collections.Generic.List<FileVer>();
			foreach (MFilesAPI.FileVer nativeFileVer in fileVers)
			{
				result.Add(new FileVer(nativeFileVer));
			}
			return result;
		}
	}
}
