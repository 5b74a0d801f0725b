using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Who calls the server, and what the caller may see and do.
	/// </summary>
	[Serializable]
	public class CallInformation
	{
		public int UserID { get; set; }

		public ExtensionAuthenticationSpecialUserType SpecialUserType { get; set; }

		public bool UserCanSeeAllObjects { get; set; }

		public bool UserCanSeeDeletedObjects { get; set; }

		public bool UserCanEditAndDeleteAllObjects { get; set; }

		public ClientCapabilities ClientCapabilities { get; set; } = new ClientCapabilities();
	}
}
