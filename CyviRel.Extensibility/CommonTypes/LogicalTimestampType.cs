using System;

namespace CyviRel.Common.Types
{
	/// <summary>
	/// The form of a logical timestamp (an indexer's position).
	/// </summary>
	public enum LogicalTimestampType
	{
		Ignored,
		ExternalConnectorLong,
		ExternalConnectorString,
		ExternalConnectorString_Produce_JSON,
		ExternalConnectorExtended,
	}
}
