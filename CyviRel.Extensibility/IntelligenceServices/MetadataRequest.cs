using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// What a provider gets to analyze: the files and the current metadata of the object.
	/// </summary>
	[Serializable]
	public abstract class MetadataRequest
	{
		public MFilesAPI.PropertyValues ExistingPropertyValues { get; protected set; }

		public FileContentSourceCollection FileSources { get; protected set; }

		public int ObjectType { get; protected set; }

		public MFilesAPI.ObjVer ExistingObjectVersion { get; protected set; }

		public string CustomData { get; protected set; }
	}
}
