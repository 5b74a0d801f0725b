using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using CyviRel.ExternalConnectorHost.UIDashboards;
using Newtonsoft.Json;

namespace CyviRel.ExternalConnectorHost.UIDashboards
{
	/// <summary>
	/// A simple UI properties table.
	/// </summary>
	[DataContract]
	public class PropertiesTable
	{
		/// <summary>
		/// Optional title
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string Title { get; set; }

		/// <summary>
		/// Available width
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? Width { get; set; }

		/// <summary>
		/// Available height
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public int? Height { get; set; }

		/// <summary>
		/// Dictionary of properties and their associated values
		/// </summary>
		[DataMember]
		public Dictionary<string, string> Properties { get; private set; } =
			new Dictionary<string, string>();

		/// <summary>
		/// Whether the UI can be resized.
		/// </summary>
		[DataMember(EmitDefaultValue = true)]
		public bool Resizable { get; set; }

		/// <summary>
		/// Render the final HTML.
		/// </summary>
		public string GetHtml()
		{
			// Load HTML
			var resourceStream = typeof(PropertiesTable).Assembly.GetManifestResourceStream("CyviRel.ExternalConnectorHost.UIDashboards.PropertiesTable.html");
			string html;
			using (var streamReader = new StreamReader(resourceStream))
				html = streamReader.ReadToEnd();
			return html.Replace("%PROPERTIES_TABLE_DATA%", Newtonsoft.Json.JsonConvert.SerializeObject(this));
		}
	}
}
