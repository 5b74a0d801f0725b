using System;
using System.Collections.Generic;

namespace CyviRel.Common.Types
{
	public enum LogicalTimestampType
	{
		ExternalConnectorExtended,
		ExternalConnectorLong,
		ExternalConnectorString,
		ExternalConnectorString_Produce_JSON,
	}
}
