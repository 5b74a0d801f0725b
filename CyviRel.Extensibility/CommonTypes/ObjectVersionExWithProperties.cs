using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object version with its files, property values and permissions.
	/// </summary>
	[Serializable]
	public class ObjectVersionExWithProperties : ObjectVersionEx
	{
		public ObjectVersionExWithProperties()
		{
		}

		public ObjectVersionExWithProperties(ObjectVersionEx objectInfo, PropertyValueCollection properties, AccessControlList acl)
		{
			if (objectInfo != null)
			{
				this.ObjectLevelInfo = objectInfo.ObjectLevelInfo;
				this.Version = objectInfo.Version;
				this.Files = objectInfo.Files;
			}
			this.Properties = properties;
			this.Acl = acl;
		}

		public PropertyValueCollection Properties { get; set; }

		public AccessControlList Acl { get; set; }
	}
}
