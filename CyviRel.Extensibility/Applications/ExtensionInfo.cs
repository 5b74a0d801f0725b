using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// Describes one extension instance that an application offers.
	/// </summary>
	[Serializable]
	public class ExtensionInfo
	{
		public ExtensionInfo(string extensionType, string configuration, string name, string description, string instanceId)
		{
			this.ExtensionType = extensionType;
			this.Configuration = configuration;
			this.Name = name;
			this.Description = description;
			this.InstanceId = instanceId;
		}

		public string ExtensionType { get; }

		public string Configuration { get; }

		public string Name { get; }

		public string Description { get; }

		public string InstanceId { get; }
	}
}
