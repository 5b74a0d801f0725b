using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum CyviRelUserType
	{
		AllInternalUsers,
		GuestUser,
		LoggedInUser,
		UserSpecifiedByLoginName,
	}
}
