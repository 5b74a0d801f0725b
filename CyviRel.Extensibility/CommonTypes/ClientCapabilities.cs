using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// What the calling client can show.
	/// </summary>
	[Serializable]
	public class ClientCapabilities
	{
		public bool UnknownFileSizeSupported { get; set; }

		public bool TypedMetadataSuggestionsSupported { get; set; }
	}
}
