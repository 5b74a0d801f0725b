using System;

namespace CyviRel.Extensibility.Applications
{
	/// <summary>
	/// The identity of a vault application, from its application definition.
	/// </summary>
	[Serializable]
	public class ApplicationInfo
	{
		public ApplicationInfo(Guid guid, string name, string version, string description, string publisher)
		{
			this.Guid = guid;
			this.Name = name;
			this.Version = version;
			this.Description = description;
			this.Publisher = publisher;
		}

		public Guid Guid { get; }

		public string Name { get; }

		public string Version { get; }

		public string Description { get; }

		public string Publisher { get; }
	}
}
