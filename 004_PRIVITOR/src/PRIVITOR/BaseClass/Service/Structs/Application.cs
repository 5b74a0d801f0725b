using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Xml;

namespace BriviNor.Structs
{
	/// <summary>
	/// Represents the serialized application manifest file.
	/// </summary>
	[XmlRoot("application")]
	public class Application
	{
		#region XML parsed values

		/// <summary>
		/// Unique identifier.  GUID format is recommended, but not required.
		/// </summary>
		[XmlElement("guid")]
		public string Guid;

		/// <summary>Friendly name of the API.</summary>
		[XmlElement("name")]
		public string Name;

		/// <summary>Version of the API</summary>
		[XmlElement("version")]
		public string Version;

		/// <summary>Description of the API.</summary>
		[XmlElement("description")]
		public string Description;

		/// <summary>Publisher company name.</summary>
		[XmlElement("publisher")]
		public string Publisher;

		/// <summary>Publisher's license key.</summary>
		[XmlElement("publisherLicenseKey")]
		public string PublisherLicenseKey;

		/// <summary>Publisher copyright information.</summary>
		[XmlElement("copyright")]
		public string Copyright;

		[XmlElement("required-mfiles-version")]
		public string RequiredMfilesVersion;

		/// <summary>
		/// Is this optional module.
		/// </summary>
		[XmlElement("optional")]
		public bool Optional;

		/// <summary>
		/// Was this module activated by default.
		/// </summary>
		[XmlElement("enabledByDefault")]
		public bool EnabledByDefault;

		/// <summary>
		/// List of modules.
		/// </summary>
		[XmlArray("modules")]
		[XmlArrayItem("module")]
		public Module[] Modules;

		/// <summary>
		/// List of dashboard pages.
		/// </summary>
		[XmlArray("dashboards")]
		[XmlArrayItem("dashboard")]
		public Dashboard[] Dashboards;
		#endregion
	}
}
