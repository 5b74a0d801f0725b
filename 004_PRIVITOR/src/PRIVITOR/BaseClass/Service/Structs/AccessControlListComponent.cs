using System.Collections.Generic;
using System.Linq;

namespace BriviNor.Structs
{
	/// <summary>
	/// This represents the AccessControlListComponent in the MFiles API
	/// </summary>
	public class AccessControlListComponent
	{
		/// <summary>
		/// The list of AccessControlEntries
		/// </summary>
		public List<AccessControlEntry> AccessControlEntries;

		/// <summary>
		/// Can the component be deactivated by the server
		/// </summary>
		public bool CanDeactivate;
		public int CurrentUserBinding;
		public bool HasCurrentUser;
		public bool HasCurrentUserBinding;
		public bool HasNamedACLLink;
		public bool HasPseudoUsers;
		public bool IsActive;
		public int NamedACLLink;
		public string NamedACLName;
	
		
		/// <summary>
		/// Constructor that creates a WebService Struct from an MFiles.
		/// </summary>
		/// <param name="mfACLComponent"></param>
		public AccessControlListComponent(MFilesAPI.AccessControlListComponent mfACLComponent)
		{
			if (mfACLComponent != null)
			{
				// Transfer the easy ones
				CanDeactivate = mfACLComponent.CanDeactivate;
				CurrentUserBinding = mfACLComponent.CurrentUserBinding;
				HasCurrentUser = mfACLComponent.HasCurrentUser;
				HasCurrentUserBinding = mfACLComponent.HasCurrentUserBinding;
				HasNamedACLLink = mfACLComponent.HasNamedACLLink;
				HasPseudoUsers = mfACLComponent.HasPseudoUsers;
				IsActive = mfACLComponent.IsActive;
				NamedACLLink = mfACLComponent.NamedACLLink;
				AccessControlEntries = ParseAccessControlEntryContainer(mfACLComponent.AccessControlEntries);
			}
		}


		/// <summary>
		/// Internal method to parse through AccessControlEntryContainer
		/// </summary>
		/// <param name="mfAccessControlEntries"></param>
		/// <returns></returns>
		List<AccessControlEntry> ParseAccessControlEntryContainer(MFilesAPI.AccessControlEntryContainer mfAccessControlEntries)
		{
			if (mfAccessControlEntries == null)
			{
				return null;
			}
			
			MFilesAPI.AccessControlEntryContainer ace = mfAccessControlEntries;
			var accessControlEntries = new List<AccessControlEntry>();
			foreach (MFilesAPI.AccessControlEntryKey mfKey in ace.GetKeys())
			{
				MFilesAPI.AccessControlEntryData data = ace.At(mfKey);
				accessControlEntries.Add(new AccessControlEntry(mfKey, data));
			}
			return accessControlEntries;
		}
	}
}
