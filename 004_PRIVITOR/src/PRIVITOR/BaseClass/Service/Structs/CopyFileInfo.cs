using System;
using System.Linq;

namespace BriviNor.Structs
{
	/// <summary>
	/// This struct is to encapsulate the file information for copying files from one object to another.
	/// </summary>
	[Serializable]
	public class CopyFileInfo
	{
		/// <summary>
		/// Objver from which files are copied.
		/// </summary>
		public ObjVer CopyFromObjVer
		{
			get;
			set;
		}

		/// <summary>
		/// Objver to which files are copied to.
		/// </summary>
		public ObjVer CopyToObjVer
		{
			get;
			set;
		}

		/// <summary>
		/// File Name like "ID-130.zip" or "BIQ7L6UV4RO26LR28E8I4GSQ75G64GG9\ityl9vh45ivvp6t99hu1g9oq6j4l4g7djrbsluqql6mg2nj8f5l6f12v0uka4aln.jpg"
		/// </summary>
		public string fileName
		{
			get;
			set;
		}

		/// <summary>
		/// File Parameters which is composed of Type of file and File version in CSV format. like "0,1"
		/// </summary>
		public string fileParam
		{
			get;
			set;
		}

		/// <summary>
		/// Format "7z" or "zip" in which the file is the output.(Only makes sense for multiple files (we get such request for the zip file as a whole.)
		/// </summary>
		public string format
		{
			get;
			set;
		}
	}
}
