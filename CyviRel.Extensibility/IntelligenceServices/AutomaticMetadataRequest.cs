using System;
using System.Collections.Generic;
using CyviRel.Common.Types;

namespace CyviRel.Extensibility.IntelligenceServices
{
	/// <summary>
	/// A metadata card's request for automatic metadata, as the server passes it.
	/// </summary>
	[Serializable]
	public class AutomaticMetadataRequest
	{
		/// <summary>
		/// The provider instances to run; none means all.
		/// </summary>
		public List<string> IntelligenceServices { get; set; }

		public int ObjectType { get; set; }

		public ObjVer ObjVer { get; set; }

		public PropertyValueCollection PropertyValues { get; set; }

		public string CustomData { get; set; }
	}
}
