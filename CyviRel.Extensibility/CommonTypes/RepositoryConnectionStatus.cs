using System;

namespace CyviRel.Common.Types
{
	public enum RepositoryConnectionStatus
	{
		NotConnected,
		Connected,
		TemporarilyOffline,
		NotSupported,
	}
}
