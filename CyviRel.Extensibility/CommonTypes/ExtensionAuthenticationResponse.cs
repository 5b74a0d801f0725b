using System;
using System.Collections.Generic;
using System.Linq;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The credentials that the server keeps for a user and a repository connection.
	/// </summary>
	[Serializable]
	public class ExtensionAuthenticationResponse
	{
		/// <summary>
		/// The authentication method (plug-in configuration) that the values are for.
		/// </summary>
		public string ConfigurationName { get; set; }

		public List<NamedValue> Output { get; set; } = new List<NamedValue>();

		public bool HasValidAuthenticationData()
		{
			return !string.IsNullOrEmpty(this.ConfigurationName) && this.Output.Any(nv => nv.Value != null && !nv.Value.Value.IsNull);
		}
	}
}
