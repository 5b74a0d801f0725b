using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// Which changes the server accepts in the next indexing batch.
	/// </summary>
	[Serializable]
	public class IndexingRequestFlags
	{
		public bool AcceptModifications { get; set; }

		public bool AcceptDestructions { get; set; }
	}
}
