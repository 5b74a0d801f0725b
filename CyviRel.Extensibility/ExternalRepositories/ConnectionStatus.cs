using System;
using System.Collections.Generic;

namespace CyviRel.Extensibility.ExternalRepositories
{
	[Serializable]
	public class ConnectionStatus
	{
		public static CyviRel.Extensibility.ExternalRepositories.ConnectionStatus CreateDisabled(string arg0, CyviRel.Extensibility.ExternalRepositories.ConnectionState arg1)
		{
			throw new NotImplementedException();
		}

		public static CyviRel.Extensibility.ExternalRepositories.ConnectionStatus CreateDisabledWithReason(string arg0, CyviRel.Extensibility.ExternalRepositories.ConnectionState arg1, string arg2)
		{
			throw new NotImplementedException();
		}

		public static CyviRel.Extensibility.ExternalRepositories.ConnectionStatus CreateEnabled(string arg0)
		{
			throw new NotImplementedException();
		}

		public CyviRel.Extensibility.ExternalRepositories.ConnectionState State { get; set; }

	}
}
