using System;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.UiDashboards.Components.InputPrompt
{
	/// <summary>
	/// A HTML input
	/// </summary>
	[Serializable]
	[DataContract]
	public class Input : DomElement
	{
		/// <summary>
		/// The name of the input.
		/// </summary>
		[DataMember(Name = "name")]
		public string Name { get; set; }
		
		/// <summary>
		/// Placeholder for the input.
		/// </summary>
		[DataMember(Name = "placeholder")]
		public string Placeholder { get; set; }
		
		/// <summary>
		/// Whether the input is for a password (i.e. should be masked)
		/// </summary>
		[DataMember(Name = "password")]
		public bool Password { get; set; }
		
		/// <summary>
		/// Whether the input should be focused by default.
		/// </summary>
		[DataMember(Name = "focus")]
		public bool Focus { get; set; } = false;
	}
}
