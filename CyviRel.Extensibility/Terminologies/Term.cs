using System;

namespace CyviRel.Extensibility.Terminologies
{
	[Serializable]
	public class Term
	{
		public string Name { get; set; }
	}
}
