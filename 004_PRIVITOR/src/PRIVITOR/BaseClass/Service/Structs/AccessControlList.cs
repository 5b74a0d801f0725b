using System;
using System.Collections.Generic;
using MFilesAPI;

namespace BriviNor.Structs
{
	/// <summary>
	/// Represents the AccessControlList class in the MFiles API
	/// </summary>
	[Serializable]
	public class AccessControlList
	{
		public bool IsUnSpecified;
		public int CheckedOutToUserID;
		public bool HasCheckedOutToUserID;
		public bool IsFullyAuthoritative;
		/// <summary>
		/// The Automatic Components of the Object List
		/// </summary>
		public List<AccessControlListComponent> AutomaticComponents;

		/// <summary>
		/// The Custom Component of the ACL
		/// </summary>
		public AccessControlListComponent CustomComponent;

		/// <summary>
		/// Constructor to take a native ACL and create the webservice version
		/// </summary>
		/// <param name="mfAccessControlList"></param>
		public AccessControlList(MFilesAPI.AccessControlList mfAccessControlList)
		{
			if (mfAccessControlList != null)
			{
				// set the easy ones
				CheckedOutToUserID = mfAccessControlList.CheckedOutToUserID;
				HasCheckedOutToUserID= mfAccessControlList.HasCheckedOutToUserID;
				IsFullyAuthoritative = mfAccessControlList.IsFullyAuthoritative;

				// Parse the containers
				if (mfAccessControlList.AutomaticComponents != null)
				{
					AutomaticComponents = ParseAccessControlListComponentContainer(mfAccessControlList.AutomaticComponents);
				}
				if (mfAccessControlList.CustomComponent != null)
				{
					CustomComponent = new AccessControlListComponent(mfAccessControlList.CustomComponent);
				}
			}
		}

		/// <summary>
		/// Internal method to parse through an AccessControlListComponentContainer
		/// </summary>
		/// <param name="aclComponentContainer"></param>
		/// <returns>List of AccessControlListComponent Structs</returns>
		List<AccessControlListComponent> ParseAccessControlListComponentContainer(AccessControlListComponentContainer aclComponentContainer)
		{
			var aclComponents = new List<AccessControlListComponent>();
			foreach (AccessControlListComponentKey mfKey in aclComponentContainer.GetKeys())
			{
				var component = aclComponentContainer.At(mfKey);
				aclComponents.Add(new AccessControlListComponent(component));
			}
			return aclComponents;
		}

		/// <summary>
		/// Converts the WebService version of an ACL to the MFiles version
		/// </summary>
		/// <returns></returns>
		public MFilesAPI.AccessControlList ToMFType()
		{
			if (AutomaticComponents.Count > 0)
			{
				MFilesAPI.AccessControlList acl = new MFilesAPI.AccessControlList();
				for (int i = 0; i < AutomaticComponents.Count; i++)
				{
					if (i == 0)
					{
						acl = ParseCollection(AutomaticComponents[0].AccessControlEntries, null);
					}
					else
					{
						acl = ParseCollection(AutomaticComponents[i].AccessControlEntries, acl);
					}
				}
				return ParseCollection(CustomComponent.AccessControlEntries, acl);
			}
			return ParseCollection(CustomComponent.AccessControlEntries, null);
		}

		public static MFilesAPI.AccessControlList ParseCollection(List<AccessControlEntry> list, MFilesAPI.AccessControlList acl)
		{
			if (list == null)
			{
				if (acl == null)
				{
					return new MFilesAPI.AccessControlList();
				}
				return acl;
			}
			MFilesAPI.AccessControlList ParsedAcl;
			if (acl == null)
			{ 
				ParsedAcl = new MFilesAPI.AccessControlList();
			}
			else
			{
				ParsedAcl = acl;
			}
			foreach (AccessControlEntry entry in list)
			{
				ParsedAcl.Add(-1, entry.ToMFType());
			}
			return ParsedAcl;
		}
	}
}
