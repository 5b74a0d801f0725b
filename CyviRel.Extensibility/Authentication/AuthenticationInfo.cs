using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	/// <summary>
	/// An authentication method that a connection supports.
	/// </summary>
	[Serializable]
	public class AuthenticationInfo
	{
		public string Name { get; set; }

		public string ProviderName { get; set; }

		public bool IsDefault { get; set; }

		public Dictionary<string, string> Configuration { get; set; } = new Dictionary<string, string>();
	}
}
