using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.Authentication
{
	public enum RepositoryConnectionStatus
	{
		Connected,
		NotConnected,
		NotSupported,
		TemporarilyOffline,
	}
}
