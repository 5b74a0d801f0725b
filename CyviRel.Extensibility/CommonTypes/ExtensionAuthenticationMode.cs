using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum ExtensionAuthenticationMode
	{
		Anonymous,
		Common,
		RequiredAndEnabled,
		RequiredButCommonAlsoEnabled,
		UserSpecific,
	}
}
