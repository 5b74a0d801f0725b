using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	public enum ConnectionState
	{
		Connected,
		Disconnected,
		NotFound,
		TemporarilyOffline,
		Unavailable,
		Unresponsive,
		UnsupportedState,
	}
}
