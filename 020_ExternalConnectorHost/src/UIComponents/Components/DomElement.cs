using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CyviRel.ExternalConnectorHost.UiDashboards.Components
{
	/// <summary>
	/// Base class for UI element
	/// </summary>
	[Serializable]
	[DataContract]
	public abstract class DomElement
	{
		/// <summary>
		/// HTML attributes
		/// </summary>
		[DataMember(Name = "attributes")]
		public Dictionary<string, string> Attributes { get; set; }
	}
}
