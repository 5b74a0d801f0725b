/*
 * Evaluates a session's access to a property definition, an object class or an ACL through
 * SessionInfo checks. Each constructor sets only two of the three flags, and the third stays
 * false, so the ObjectClass form always reports CanEdit as false.
 */
using MFilesAPI;

namespace BriviNor.Structs
{
	public class Permissions
	{
		public Permissions(MFilesAPI.PropertyDef pd, MFilesAPI.SessionInfo sf)
		{
			this.CanRead = sf.CheckPropertyDefAccess(pd.AccessControlList, MFPropertyDefAccess.MFPropertyDefAccessRead);
			this.CanEdit = sf.CheckPropertyDefAccess(pd.AccessControlList, MFPropertyDefAccess.MFPropertyDefAccessEdit);
		}

		public Permissions(MFilesAPI.ObjectClass oc, MFilesAPI.SessionInfo sf)
		{
			this.CanRead = sf.CheckObjectAccess(oc.AccessControlList, MFObjectAccess.MFObjectAccessRead);
			this.CanAttachObjects = sf.CheckObjectAccess(oc.AccessControlList, MFObjectAccess.MFObjectAccessAttachObjects);
		}
		
		public Permissions(MFilesAPI.AccessControlList acl, MFilesAPI.SessionInfo sf)
		{
			this.CanRead = sf.CheckObjectAccess(acl, MFObjectAccess.MFObjectAccessRead);
			this.CanEdit = sf.CheckObjectAccess(acl, MFObjectAccess.MFObjectAccessEdit);
		}

		public bool CanRead;
		public bool CanEdit;
		public bool CanAttachObjects;
	}
}
