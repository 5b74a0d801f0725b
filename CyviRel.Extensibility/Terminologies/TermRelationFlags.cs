using System;

namespace CyviRel.Extensibility.Terminologies
{
	/// <summary>
	/// Which relations of a term to list.
	/// </summary>
	[Serializable]
	public class TermRelationFlags
	{
		public bool HasSubTerms { get; set; }

		public bool HasSuperTerms { get; set; }

		public bool HasInstanceTerms { get; set; }

		public bool HasTypeTerms { get; set; }

		public bool HasAttributeTerms { get; set; }

		public bool HasSynonymTerms { get; set; }
	}
}
