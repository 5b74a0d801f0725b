using System;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// The metadata request that the host hands to a provider.
	/// </summary>
	[Serializable]
	public class HostMetadataRequest : MetadataRequest
	{
		public HostMetadataRequest(MFilesAPI.PropertyValues existingPropertyValues, FileContentSourceCollection fileSources, int objectType, MFilesAPI.ObjVer existingObjectVersion, string customData)
		{
			this.ExistingPropertyValues = existingPropertyValues;
			this.FileSources = fileSources;
			this.ObjectType = objectType;
			this.ExistingObjectVersion = existingObjectVersion;
			this.CustomData = customData;
		}
	}
}
