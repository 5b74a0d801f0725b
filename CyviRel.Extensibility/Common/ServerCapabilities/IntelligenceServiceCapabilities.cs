using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Common.ServerCapabilities
{
	[Serializable]
	public class IntelligenceServiceCapabilities
	{
		public virtual bool HostAcceptsTypedValueSuggestions { get; }

		public virtual bool HostSupportsMetadataResultCache { get; }
	}
}
