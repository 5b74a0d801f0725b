/*
 * Copies an object version's permissions from M-Files. The ACL, the named ACL and the ObjVer are
 * wrapped in this library's types, and the custom-ACL flag is copied as is.
 */
using MFilesAPI;

namespace BriviNor.Structs
{
	public class ObjectVersionPermissions
	{
		public ObjectVersionPermissions(MFilesAPI.ObjectVersionPermissions objectVersionPermissions)
		{
			this.AccessControlList = new AccessControlList(objectVersionPermissions.AccessControlList);
			this.CustomACL = objectVersionPermissions.CustomACL;
			this.NamedACL = new NamedACL(objectVersionPermissions.NamedACL);
			this.ObjVer = new ObjVer(objectVersionPermissions.ObjVer);
		}

		public AccessControlList AccessControlList;
		public bool CustomACL;
		public NamedACL NamedACL;
		public ObjVer ObjVer;
	}
}
