using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	[Serializable]
	public class CallInformation
	{
		public CyviRel.Extensibility.ExternalRepositories.ClientCapabilities ClientCapabilities { get; set; }

		public CyviRel.Common.Types.ExtensionAuthenticationSpecialUserType SpecialUserType { get; set; }

		public bool UserCanEditAndDeleteAllObjects { get; set; }

		public bool UserCanSeeAllObjects { get; set; }

		public bool UserCanSeeDeletedObjects { get; set; }

		public int UserID { get; set; }

	}
}
