/*
 * Describes a dashboard for XML serialization: the id and name become attributes, each
 * trusted-content entry becomes a repeated element, and the event priority is left out.
 */
using System.Xml.Serialization;

namespace BriviNor.Structs
{
	[XmlTypeAttribute("dashboard")]
	public class Dashboard
	{
		[XmlAttributeAttribute("id")]
		public string Id;

		[XmlAttributeAttribute("name")]
		public string Name;

		[XmlIgnore]
		public int eventPriority;
		public string content;

		[XmlElementAttribute("trusted-content")]
		public string[] TrustedContent;
	}
}
