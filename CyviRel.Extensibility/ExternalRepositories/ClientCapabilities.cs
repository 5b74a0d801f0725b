using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ClientCapabilities
	{
		public bool TypedMetadataSuggestionsSupported { get; set; }

		public bool UnknownFileSizeSupported { get; set; }

	}
}
