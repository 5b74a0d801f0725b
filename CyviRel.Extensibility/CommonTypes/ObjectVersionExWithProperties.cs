using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object version with its property values and its permissions.
	/// </summary>
	[Serializable]
	public class ObjectVersionExWithProperties
	{
		public ObjectVersionExWithProperties()
		{
		}

		public ObjectVersionExWithProperties(ObjectVersionEx objectInfo, PropertyValueCollection properties, AccessControlList acl)
		{
			this.ObjectInfo = objectInfo;
			this.Properties = properties;
			this.Acl = acl;
		}

		public ObjectVersionEx ObjectInfo { get; set; }

		public PropertyValueCollection Properties { get; set; }

		public AccessControlList Acl { get; set; }

		public ObjectLevelInfo ObjectLevelInfo => this.ObjectInfo?.ObjectLevelInfo;
	}
}
