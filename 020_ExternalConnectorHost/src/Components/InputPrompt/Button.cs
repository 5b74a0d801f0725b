using System;
using System.Runtime.Serialization;

using CyviRel.ExternalConnectorHost.UiDashboards.Components;
using MFiles.VAF.Configuration.Interfaces.Domain;

namespace CyviRel.ExternalConnectorHost.UiDashboards.Components.InputPrompt
{
	/// <summary>
	/// A button that can be shown.
	/// </summary>
	[Serializable]
	[DataContract]
	public class Button : DomElement
	{
		/// <summary>
		/// Unique identifier
		/// </summary>
		[DataMember(Name = "id")]
		public string Id { get; set; }

		/// <summary>
		/// Displayed label
		/// </summary>
		[DataMember(Name = "label")]
		public string Label { get; set; }

		/// <summary>
		/// Additional help for the button.
		/// </summary>
		[DataMember(Name = "helpText")]
		public string HelpText { get; set; }
		
		/// <summary>
		/// For some environments there can be an extension method hook that will return something
		/// for the button.
		/// </summary>
		[DataMember(Name = "extensionMethod")]
		public SourceDefinition ExtensionMethod { get; set; }
	}
}
