// Stand-in for the document server's COM API (MFilesAPI): object versions, their files and properties as the server hands them out.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MFilesAPI
{
	public interface IObjectFile
	{
		string Extension { get; }
		FileVer FileVer { get; }
		DateTime LastWriteTimeUtc { get; }
		string GetNameForFileSystem();
	}

	[Serializable]
	public class ObjectFile : IObjectFile
	{
		public int ID { get; internal set; }
		public int Version { get; internal set; }
		public string Title { get; internal set; } = "";
		public string Extension { get; internal set; } = "";
		public string FileGUID { get; internal set; } = "";
		public long LogicalSize { get; internal set; }
		public FileSize LogicalSizeEx { get { return new FileSize { Size = LogicalSize }; } }
		public DateTime CreationTimeUtc { get; internal set; }
		public DateTime LastWriteTimeUtc { get; internal set; }
		public DateTime ChangeTimeUtc { get; internal set; }
		public string ExternalRepositoryFileID { get; internal set; }
		public string ExternalRepositoryFileVersionID { get; internal set; }
		public FileVer FileVer { get { return new FileVer { ID = ID, Version = Version, ExternalRepositoryFileID = ExternalRepositoryFileID }; } }

		public string GetNameForFileSystem() { return Extension.Length == 0 ? Title : Title + "." + Extension; }

		internal static ObjectFile From( FileData f )
		{
			return new ObjectFile
			{
				ID = f.ID, Version = f.Version, Title = f.Title, Extension = f.Extension, FileGUID = f.Guid, LogicalSize = f.Content.LongLength,
				CreationTimeUtc = f.Created, LastWriteTimeUtc = f.Changed, ChangeTimeUtc = f.Changed
			};
		}
	}

	[Serializable]
	public class FileSize
	{
		internal long Size { get; set; }
		public MFFileSizePrecision Precision { get { return MFFileSizePrecision.MFFileSizePrecisionExact; } }
	}

	[Serializable]
	public class ObjectVersion
	{
		public ObjVer ObjVer { get; internal set; } = new ObjVer();
		public string Title { get; internal set; } = "";
		public int Class { get; internal set; }
		public string ObjectGUID { get; internal set; } = "";
		public string DisplayID { get { return ObjVer.ID.ToString(); } }
		public ObjectFiles Files { get; internal set; } = new ObjectFiles();
		public int FilesCount { get { return Files.Count; } }
		public bool SingleFile { get; internal set; }
		public bool Deleted { get; internal set; }
		public DateTime CreatedUtc { get; internal set; }
		public DateTime LastModifiedUtc { get; internal set; }
		public DateTime AccessedByMeUtc { get; internal set; }
		public bool ObjectCheckedOut { get; internal set; }
		public bool ObjectCheckedOutToThisUser { get; internal set; }
		public bool ObjectCheckedOutToThisUserOnThisComputer { get { return ObjectCheckedOutToThisUser; } }
		public bool ThisVersionCheckedOut { get; internal set; }
		public bool ThisVersionLatestToThisUser { get; internal set; }
		public int CheckedOutTo { get; internal set; }
		public string CheckedOutToUserName { get; internal set; } = "";
		public string CheckedOutToHostName { get; internal set; } = "";
		public DateTime CheckedOutAtUtc { get; internal set; }
		public int LatestCheckedInVersion { get; internal set; }
		public bool VisibleAfterOperation { get; internal set; } = true;
		public bool HasAssignments { get; internal set; }
		public bool HasRelationshipsFromThis { get; internal set; }
		public bool HasRelationshipsToThis { get; internal set; }
		public bool IsStub { get { return false; } }
		public string IconID { get { return ""; } }
		public FolderID AssociatedFolderID { get { return null; } }
		public PropertyValues BaseProperties { get; internal set; } = new PropertyValues();
		public MFObjectCapabilityFlag ObjectCapabilityFlags { get; internal set; }
		public MFSpecialObjectFlag ObjectFlags { get; internal set; }
		public MFObjectVersionFlag ObjectVersionFlags { get { return ThisVersionCheckedOut ? MFObjectVersionFlag.MFObjectVersionFlagCheckedOut : MFObjectVersionFlag.MFObjectVersionFlagNone; } }

		public string GetNameForFileSystem( bool includeID )
		{
			string name = string.Join( "_", Title.Split( System.IO.Path.GetInvalidFileNameChars() ) );
			return includeID ? name + " (ID " + ObjVer.ID + ")" : name;
		}
	}

	[Serializable]
	public class ObjectVersionAndProperties
	{
		public ObjVer ObjVer { get { return VersionData.ObjVer; } }
		public ObjectVersion VersionData { get; internal set; }
		public PropertyValues Properties { get; internal set; }
	}

	[Serializable]
	public class ObjectVersionPermissions
	{
		public ObjVer ObjVer { get; internal set; }
		public AccessControlList AccessControlList { get; internal set; }
		public NamedACL NamedACL { get; internal set; }
		public bool CustomACL { get; internal set; }
	}

	[Serializable]
	public class ObjectVersionWorkflowState
	{
		public PropertyValue Workflow { get; set; } = new PropertyValue { PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefWorkflow };
		public PropertyValue State { get; set; } = new PropertyValue { PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefState };
		public PropertyValue VersionComment { get; set; } = new PropertyValue { PropertyDef = (int)MFBuiltInPropertyDef.MFBuiltInPropertyDefVersionComment };
	}

	[Serializable]
	public abstract class VersionCommentData
	{
		public PropertyValue VersionComment { get; internal set; }
	}

	[Serializable]
	public class VersionComment : VersionCommentData
	{
		public ObjVer ObjVer { get; internal set; }
		public PropertyValue LastModifiedBy { get; internal set; }
		public PropertyValue StatusChanged { get; internal set; }
	}

	[Serializable]
	public class PropertyValueForDisplay
	{
		public int PropertyDef { get { return PropertyValue.PropertyDef; } }
		public PropertyValue PropertyValue { get; internal set; }
		public MFContentType ContentType { get; internal set; }
	}

	[Serializable]
	public class PropertyValueIconClue
	{
		public int PropertyDef { get; internal set; }
		public int ValueListItem { get; internal set; }
	}

	[Serializable]
	public class FileDownloadSession
	{
		public int DownloadID { get; internal set; }
		public long FileSize { get; internal set; }
	}

	[Serializable]
	public class SourceObjectFile
	{
		internal string Title { get; set; } = "";
		internal string Extension { get; set; } = "";
		internal string SourceFilePath { get; set; } = "";
	}

	[Serializable]
	public class SourceObjectFiles : ComCollection<SourceObjectFile>
	{
		public void AddEmptyFile( string title, string extension ) { Add( -1, new SourceObjectFile { Title = title, Extension = extension } ); }
	}

	[Serializable] public class SourceObjectFilesClass : SourceObjectFiles { }

	[Serializable]
	public class SetPropertiesParams : ICloneable
	{
		public ObjVer ObjVer { get; set; }
		public PropertyValues PropertyValuesToSet { get; set; } = new PropertyValues();
		internal bool AllowModifyingCheckedInObject { get; set; }
		internal bool ReplaceAll;

		public void SetWithPermissions( ObjVer objVer, bool allowModifyingCheckedInObject, bool ignored, PropertyValues values, bool replace, IDs permissions, MFObjectOperationFlags flags, MFACLEnforcingMode aclEnforcing, AccessControlList acl )
		{
			ObjVer = objVer;
			AllowModifyingCheckedInObject = allowModifyingCheckedInObject;
			PropertyValuesToSet = values;
			ReplaceAll = replace;
		}

		object ICloneable.Clone()
		{
			var c = (SetPropertiesParams)MemberwiseClone();
			c.ObjVer = ObjVer?.Clone();
			c.PropertyValuesToSet = PropertyValuesToSet?.Clone();
			return c;
		}
	}

	[Serializable] public class SetPropertiesParamsClass : SetPropertiesParams { }

	[Serializable]
	public class EmbeddedMetadataProperties
	{
		internal NamedValues Word, Excel;

		public NamedValues GetPropertiesForEmbeddedMetadataUpdate( MFMetadataSyncFormat format )
		{
			return format == MFMetadataSyncFormat.MFMetadataSyncFormatExcel ? Excel : Word;
		}
	}

	[Serializable]
	public class FileInformation
	{
		public MFFileInformationType FileType { get; internal set; } = MFFileInformationType.MFFileInformationNoExtraction;
		internal string Path;

		public void ExtractFromFile( string path )
		{
			Path = path;
			FileType = string.Equals( System.IO.Path.GetExtension( path ), ".eml", StringComparison.OrdinalIgnoreCase )
				? MFFileInformationType.MFFileInformationTypeEmailMessage : MFFileInformationType.MFFileInformationNoExtraction;
		}
	}

	[Serializable] public class FileInformationClass : FileInformation { }

	[Serializable]
	public class ObjectSearchResults : ComCollection<ObjectVersion>
	{
		internal Dictionary<string, int> scores = new Dictionary<string, int>();

		public bool MoreResults { get; internal set; }
		public ObjectVersions ObjectVersions { get { return GetAsObjectVersions(); } }

		public ObjectVersions GetAsObjectVersions()
		{
			var result = new ObjectVersions();
			result.AddRange( items );
			return result;
		}

		public int GetScoreOfObject( ObjVer objVer )
		{
			int score;
			return scores.TryGetValue( objVer.Type + "-" + objVer.ID, out score ) ? score : 0;
		}

		public void SortByScore( bool descending )
		{
			var sorted = items.OrderBy( o => GetScoreOfObject( o.ObjVer ) ).ToList();
			if( descending )
				sorted.Reverse();
			items.Clear();
			items.AddRange( sorted );
		}
	}
}
