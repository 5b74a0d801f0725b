using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

using CyviRel.ExternalConnectorHost.UiDashboards.Components;
using MFiles.VAF.Configuration.Interfaces.Domain;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CyviRel.ExternalConnectorHost.UiDashboards.Components.InputPrompt
{
	/// <summary>
	/// Used to request input from the user.
	/// </summary>
	[Serializable]
	[DataContract]
	public class InputPromptOptions
	{
		/// <summary>
		/// Title for the window
		/// </summary>
		[DataMember(Name = "title")]
		public string Title { get; set; }

		/// <summary>
		/// Dimensions for the window {width, height}
		/// </summary>
		[DataMember(Name = "dimensions")]
		public Size Dimensions { get; set; }

		/// <summary>
		/// Whether the window can be resized or not.
		/// </summary>
		[DataMember(Name = "resizable")]
		public bool Resizable { get; set; }
		
		/// <summary>
		/// References to library resources that should be _linked_ into the HTML. These would typically be CSS references but might also be JavaScript references only if referenced in the HTML markup as afterwards 'dynamic' component hooks are not available.
		/// <example>https://cdn.jsdelivr.net/npm/bootstrap@5.3.3/dist/css/bootstrap.min.css</example>
		/// </summary>
		[DataMember(Name = "linkImports")]
		public List<string> LinkImports { get; set; }
		
		/// <summary>
		/// References to library resources that should be _imported_ into the HTML.<br/>
		/// </summary>
		[DataMember(Name = "scriptImports")]
		public List<string> ScriptImports { get; set; }

		/// <summary>
		/// Message at the top of the prompt.
		/// </summary>
		[DataMember(Name = "message")]
		public string Message { get; set; }
		
		/// <summary>
		/// Input to use.
		/// </summary>
		[DataMember(Name = "input")]
		public Input Input { get; set; }

		/// <summary>
		/// Buttons to use.
		/// </summary>
		[DataMember(Name = "buttons")]
		public IEnumerable<Button> Buttons { get; set; }

		/// <summary>
		/// Form buttons to use. Can differ between versions of M-Files dashboards (and external components).
		/// </summary>
		[DataMember(Name = "uiStrings")]
		public Dictionary<string, string> UiStrings { get; set; }

		/// <summary>
		/// The button that is considered the default. You may specify either an index or the ID of the button.
		/// </summary>
		[DataMember(Name = "defaultButtonId")]
		public string DefaultButtonId { get; set; }

		/// <summary>
		/// HTTP headers to use.
		/// </summary>
		[DataMember(Name = "headers")]
		public JObject Headers { get; set; }

		/// <summary>
		/// Convert the options to a dictionary via a JSON round trip.
		/// </summary>
		public Dictionary<string, object> ToDictionary()
		{
			var json = JsonConvert.SerializeObject(this);
			return JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
		}
	}
}
