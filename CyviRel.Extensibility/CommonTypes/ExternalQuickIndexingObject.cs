using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// An object that changed since the last indexing batch, to be indexed soon.
	/// </summary>
	[Serializable]
	public class ExternalQuickIndexingObject
	{
		public ObjID ID { get; set; }

		/// <summary>
		/// When the change was seen (a file time).
		/// </summary>
		public long Timestamp { get; set; }
	}
}
