using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum ConnectionState
	{
		Connected,
		Disconnected,
		TemporarilyOffline,
		Unavailable,
		Unresponsive,
		NotFound,
		UnsupportedState,
	}
}
