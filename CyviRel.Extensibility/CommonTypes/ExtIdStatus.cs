using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The state of an object's external ID.
	/// </summary>
	public enum ExtIdStatus
	{
		eiNotSet,
		OK,
		ExtIdStatusInvisible,
	}
}
