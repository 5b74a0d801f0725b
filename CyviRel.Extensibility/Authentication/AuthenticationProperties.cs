using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	/// <summary>
	/// The named values of a set of credentials.
	/// </summary>
	[Serializable]
	public class AuthenticationProperties
	{
		public AuthenticationProperties(IDictionary<string, string> properties)
		{
			this.Properties = new Dictionary<string, string>(properties ?? new Dictionary<string, string>());
		}

		public Dictionary<string, string> Properties { get; }
	}
}
