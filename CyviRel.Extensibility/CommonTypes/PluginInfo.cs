using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An authentication plug-in configuration, as the server keeps it.
	/// </summary>
	[Serializable]
	public class PluginInfo
	{
		public string Name { get; set; }

		public string AssemblyName { get; set; }

		public bool IsDefault { get; set; }

		public List<NamedValue> Configuration { get; set; } = new List<NamedValue>();
	}
}
